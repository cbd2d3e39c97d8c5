using UnityEngine;

namespace Utility
{
    /// <summary>
    /// MonoBehaviour base that hands Unity's messages to overridable steps: PreInit on Awake,
    /// RenderUpdate on LateUpdate and LogicUpdate on FixedUpdate.
    /// </summary>
    public class Entity : MonoBehaviour
    {
        void Awake()
        {
            PreInit();
        }

        void LateUpdate()
        {
            RenderUpdate();
        }

        void FixedUpdate()
        {
            LogicUpdate();
        }

        protected virtual void PreInit()
        {
        }

        protected virtual void RenderUpdate()
        {
        }

        protected virtual void LogicUpdate()
        {
        }
    }
}
