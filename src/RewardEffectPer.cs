/*
 * Drives one particle droplet of a reward effect. It plays its particle system on start; when
 * StartMove runs as a coroutine, it waits a short delay and then tweens to the parent
 * RewardEffect's BigScaleScrite target over half a second. On arrival it triggers the target's
 * growth, and the money scaler's if one is set, then decrements the parent's shared droplet
 * counter. The last droplet to arrive destroys the whole effect object, while the others destroy
 * only themselves. Move repeats the same arrival logic with a manual lerp, gated by b_isMove.
 */
using DG.Tweening;
using UnityEngine;

public class RewardEffectPer: MonoBehaviour {
    /// <summary>
    /// 水滴粒子
    /// </summary>
    public ParticleSystem _particleSystem;
    /// <summary>
    /// 奖励效果
    /// </summary>
    public RewardEffect _rewardEffect;
    /// <summary>
    /// 0—1
    /// </summary>
    private float f_timer;
    /// <summary>
    /// 扩散
    /// </summary>
    private bool b_isKuoSan;
    /// <summary>
    /// 移动
    /// </summary>
    private bool b_isMove;
    private float f_dely;
    private Vector3 oriPos;
    // Use this for initialization
    void Start() {
        _particleSystem.Play();
    }
    // Update is called once per frame
    void Update() {
    }
    /// <summary>
    /// 开始移动
    /// </summary>
    public System.Collections.IEnumerator StartMove(float delay) {
        // The delay is in hundredths of a second; RewardEffect passes 0 to 29, so a value of 25
        // waits 0.25 s.
        float tempde = delay / 100;
        yield return new WaitForSeconds(tempde);
        transform.DOMove(_rewardEffect.BigScaleScrite.transform.position, 0.5f, false).OnComplete(
                     delegate () {
                         _rewardEffect.BigScaleScrite.StartBig();
                         if (_rewardEffect.MoneyScaleScripte != null) {
                             _rewardEffect.MoneyScaleScripte.StartBig();
                         }
                         _rewardEffect.byPerCount--;

                         // byPerCount is shared by all droplets of one effect, so only the final
                         // arrival removes the parent object.
                         if (_rewardEffect.byPerCount == 0) {
                             Destroy(_rewardEffect.gameObject);
                         } else {
                             Destroy(this.gameObject);
                         }
                     });
    }
    /// <summary>
    /// 设置颜色
    /// </summary>
    public void SetColor(Color color) {
        // Sets the colour given to particles emitted from now on.
        _particleSystem.startColor = color;
    }
    /// <summary>
    /// 移动
    /// </summary>
    private void Move() {
        if (b_isMove) {
            // Doubling deltaTime makes f_timer reach 1 in about half a second, the same duration
            // as the tween in StartMove.
            f_timer += Time.deltaTime * 2;
            // Only x and y are interpolated toward the target; z stays at the starting depth.
            this.transform.position = new Vector3(Mathf.Lerp(oriPos.x, _rewardEffect.BigScaleScrite.transform.position.x, f_timer), Mathf.Lerp(oriPos.y, _rewardEffect.BigScaleScrite.transform.position.y, f_timer), oriPos.z);
            if (f_timer >= 1) {
                _rewardEffect.BigScaleScrite.StartBig();
                if (_rewardEffect.MoneyScaleScripte != null) {
                    _rewardEffect.MoneyScaleScripte.StartBig();
                }
                _rewardEffect.byPerCount--;
                if (_rewardEffect.byPerCount == 0) {
                    Destroy(_rewardEffect.gameObject);
                } else {
                    Destroy(this.gameObject);
                }
            }
        }
    }
}
