/*
 * Slides an object up and down between two heights, driven by button presses and stepped by _speed
 * world units every frame in Update. BtnMove plays a sound and switches the state to moving up or
 * moving down. Update then moves the object until the next step would pass the target, and stops
 * there without snapping to it. A positive _range makes the start Y the lower end. A negative one
 * makes it the upper end, so Awake begins in the end state and the first press moves down to start
 * Y plus _range.
 */
using UnityEngine;

public class MoveTate : MonoBehaviour
{
    public float _speed;                /// 移動速度
    public float _range;                /// 移動距離

    private int _st;                    /// 状態
    private float _orgY;                /// 初期位置

    // 状態遷移
    private const int _ST_NONE = 0;     /// ゼロ
    private const int _ST_END = 1;      /// 動かない
    private const int _ST_GO = 2;       /// 上へ移動
    private const int _ST_BACK = 3;     /// 下へ移動

    /// <summary>
    /// 初期処理
    /// </summary>
    void Awake()
    {
        // 初期状態
        _st = _ST_NONE;

        // 移動距離が負の定義（下へ移動）
        if (_range < 0.0f)
        {
            // 移動済みの状態で開始
            _st = _ST_END;
        }

        // 初期位置を保存
        _orgY = transform.position.y;
    }

    /// <summary>
    /// 移動ボタンを押した
    /// </summary>
    public void BtnMove()
    {
        // SE再生
        AudioManager.GetInstance().SoundMoveSlow();

        // 上へ移動開始
        if (_st == _ST_NONE || _st == _ST_BACK)
        {
            _st = _ST_GO;
        }

        // 下へ移動開始
        else
        {
            _st = _ST_BACK;
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        // 現在位置
        float curX = transform.position.x;
        // Example with start Y 0, _range 2 and _speed 0.3: rising stops at about 1.8, because the
        // step to 2.1 would pass 2. Each position update also sets Z to 0.
        float curY = transform.position.y;

        // 上へ移動中
        if (_st == _ST_GO)
        {
            // 現在位置に移動量を加える
            float newY = curY + _speed;

            // 移動限界値
            float goalY = _orgY + _range;

            // 移動距離が負
            if (_range < 0)
            {
                // 初期位置まで
                goalY = _orgY;
            }

            // 指定位置よりも大きい
            if (newY > goalY)
            {
                // 移動終了
                _st = _ST_END;
            }

            // まだ移動中
            else
            {
                // 座標を更新
                transform.position = new Vector3(curX, newY, 0.0f);
            }
        }

        // 下へ移動中
        else if (_st == _ST_BACK)
        {
            // 現在位置に移動量を減らす
            float newY = curY - _speed;

            // 戻り位置
            float backY = _orgY;

            // 移動距離が負
            if (_range < 0)
            {
                // 初期位置から移動距離分下
                backY = _orgY + _range;
            }

            // 指定位置よりも小さければ
            if (newY < backY)
            {
                // 移動ゼロ
                _st = _ST_NONE;
            }

            // まだ移動中
            else
            {
                // 座標更新
                transform.position = new Vector3(curX, newY, 0.0f);
            }
        }
    }

}
