using UnityEngine;

public class RewardEffect: MonoBehaviour {
    /// <summary>
    /// 动画
    /// </summary>
    public Animator _animator;
    /// <summary>
    /// 水滴
    /// </summary>
    [HideInInspector]
    public RewardEffectPer[] arr_RewardEffectPers;
    /// <summary>
    /// 大赛自身位置
    /// </summary>
    [HideInInspector]
    public BigScale BigScaleScrite;
    /// <summary>
    /// 钱增幅位置
    /// </summary>
    [HideInInspector]
    public BigScale MoneyScaleScripte;
    /// <summary>
    /// 记录水滴数量
    /// </summary>
    [HideInInspector]
    public byte byPerCount;
    /// <summary>
    /// 随机数
    /// </summary>
    private System.Random rand;
    void Start() {
        // The droplet array is gathered from children at Start, so SetColor waits on it and
        // StartMove must not run before Start.
        arr_RewardEffectPers = this.gameObject.GetComponentsInChildren<RewardEffectPer>();
        // Seeded from the clock so each effect gets its own start delays.
        rand = new System.Random((int)System.DateTime.Now.Ticks);
        // Counts down as droplets land; the last one to land destroys the whole effect. Stored as
        // a byte, so more than 255 children would wrap.
        byPerCount = (byte)arr_RewardEffectPers.Length;
        _animator.Play(0);
    }
    // Update is called once per frame
    void Update() {
    }
    /// <summary>
    /// 设置各水滴的终点
    /// </summary>
    public void SetPos(BigScale BigScale,BigScale MoneyScale) {
        this.BigScaleScrite = BigScale;
        this.MoneyScaleScripte = MoneyScale;
    }
    /// <summary>
    /// 开始
    /// </summary>
    public void StartMove() {
        // The animator is removed before the droplets move, so it cannot keep driving their
        // positions.
        DestroyObject(_animator);
        for (int i = 0; i < arr_RewardEffectPers.Length; i++) {
            // Delay comes out as 0 to 29, which StartMove turns into 0 to 0.29 seconds.
            StartCoroutine(arr_RewardEffectPers[i].StartMove(rand.Next(0, 30)));
        }
    }
    /// <summary>
    /// 设置各水滴的颜色
    /// </summary>
    public System.Collections.IEnumerator SetColor(Color color) {
        // Waits until Start has filled the array; with no child droplets this loop never ends.
        while (arr_RewardEffectPers.Length == 0) {
            yield return null;
        }
        for (int i = 0; i < arr_RewardEffectPers.Length; i++) {
            arr_RewardEffectPers[i].SetColor(color);
        }
    }
}
