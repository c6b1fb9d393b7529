/*
 * Slides an object left and right between its start X and start X plus _range, toggled by BtnMove
 * and advanced _speed units per frame in Update. Pressing while stopped or moving left starts a
 * move right. Pressing while moving right or resting at the right end starts a move left,
 * reversing from wherever the object is. Each move stops once the next step would overshoot its
 * target, which can leave the object up to one step short. With a negative _range the start X is
 * the right end, so the object starts in the end state and first goes left.
 */
using UnityEngine;

public class MoveYoko : MonoBehaviour
{
    public float _speed;                /// 移動速度
    public float _range;                /// 移動距離

    private int _st;                    /// 状態
    private float _orgX;                /// 初期位置

    // 状態定義
    private const int _ST_NONE = 0;     /// ゼロ
    private const int _ST_END = 1;      /// 終了
    private const int _ST_GO = 2;       /// 右へ移動
    private const int _ST_BACK = 3;     /// 左へ移動

    /// <summary>
    /// 初期処理
    /// </summary>
    void Awake()
    {
        // 初期状態
        _st = _ST_NONE;

        // 移動距離が負（左へ移動）の定義の場合
        if (_range < 0.0f)
        {
            // 移動済みの状態で開始
            _st = _ST_END;
        }

        // 初期位置を保存
        _orgX = transform.position.x;
    }

    /// <summary>
    /// ボタンを押した
    /// </summary>
    public void BtnMove()
    {
        // SE再生
        AudioManager.GetInstance().SoundMoveSlow();

        // 停止中または左へ移動中だったら
        if (_st == _ST_NONE || _st == _ST_BACK)
        {
            // 右へ移動開始
            _st = _ST_GO;
        }

        // それ以外だったら
        else
        {
            // 左へ移動開始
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
        // Example with start X 0, _range -3 and _speed 1: the first press moves left through -1,
        // -2 and -3, then stops because -4 would pass -3. The next press returns the object to 0.
        float curY = transform.position.y;

        // 右へ移動実施中
        if (_st == _ST_GO)
        {
            // 現在位置に移動量を加算する
            float newX = curX + _speed;

            // ゴール位置
            float goalX = _orgX + _range;

            // 移動距離が負の設定
            if (_range < 0)
            {
                // 初期位置まで
                goalX = _orgX;
            }

            // 移動限界に達したら
            if (newX > goalX)
            {
                // 移動終了
                _st = _ST_END;
            }

            // まだ移動中
            else
            {
                // X位置更新
                transform.position = new Vector3(newX, curY, 0.0f);
            }
        }

        // 左へ移動中
        else if (_st == _ST_BACK)
        {
            // 現在位置に移動量を減らす
            float newX = curX - _speed;

            // バック位置
            float backX = _orgX;

            // 移動距離が負だったら
            if (_range < 0)
            {
                // 初期位置から移動距離分左
                backX = _orgX + _range;
            }

            // 指定位置よりも小さければ
            if (newX < backX)
            {
                // 移動ゼロ
                _st = _ST_NONE;
            }

            // まだ移動中だったら
            else
            {
                // 座標更新
                transform.position = new Vector3(newX, curY, 0.0f);
            }
        }
    }

}
