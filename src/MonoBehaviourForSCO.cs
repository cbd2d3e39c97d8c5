/// <summary>
/// 单例组件
/// </summary>
public class MonoBehaviourForSCO : Utility.Entity {
    /// <summary>
    /// 单例入口
    /// </summary>
    private static MonoBehaviourForSCO instance;
    /// <summary>
    /// Update委托
    /// </summary>
    public delegate void VoidUpdate();
    /// <summary>
    /// Update事件
    /// </summary>
    public static event VoidUpdate DoUpdate;
    /// <summary>
    /// FixedUpdate事件
    /// </summary>
    public static event VoidUpdate DoFixedUpdate;
    /// <summary>
    /// 获取单例对象
    /// </summary>
    public static MonoBehaviourForSCO GetInstance() {
        return instance;
    }
    /// <summary>
    /// Awake调用程序
    /// </summary>
    protected override void PreInit() {
        // The instance is the last object whose PreInit ran; GetInstance returns null before that.
        instance = this;
    }
    /// <summary>
    /// LateUpdate驱动
    /// </summary>
    protected override void RenderUpdate() {
        // Static events survive between scenes, so subscribers must unsubscribe themselves.
        if (DoUpdate != null) {
            DoUpdate();
        }
    }
    /// <summary>
    /// FixedUpdate驱动
    /// </summary>
    protected override void LogicUpdate() {
        if (DoFixedUpdate != null) {
            DoFixedUpdate();
        }
    }
}
