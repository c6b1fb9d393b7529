/*
 * Handles the play ball's collisions, covering sound effects and reaching the goal. Awake caches
 * the Rigidbody2D and the GameLayer on the object named GameCamera, so that object must exist
 * before any collision happens. While GameLayer.IsSound is true, the ball sound plays once for
 * each contact whose normal impulse exceeds 0.005. Touching an object tagged Goal stops vertical
 * motion and calls GameLayer.Clear.
 */
using UnityEngine;

/// <summary>
/// _isGoal limits Clear to one call per ball, even if the ball keeps bouncing on the Goal.
/// </summary>
public class Ball : MonoBehaviour
{
    // Rigidbody
    private Rigidbody2D _rigid = null;
    // ゲームレイヤ
    private GameLayer _gameLayer = null;
    // ゴール
    private bool _isGoal;

    /// <summary>
    /// 初期処理
    /// </summary>
    void Awake()
    {
        // Rigidbody取得
        _rigid = GetComponent<Rigidbody2D>();
        // ゲームレイヤ取得
        _gameLayer = GameObject.Find("GameCamera").GetComponent<GameLayer>();
        // ゴールはしていない
        _isGoal = false;
    }

    // 衝突したときに呼ばれる
    void OnCollisionEnter2D(Collision2D collision)
    {
        // 水平方向の速度を記憶（X結果を保存）
        float velX = _rigid.velocity.x;

        // SE有効を判定
        if (_gameLayer.IsSound())
        {
            // 衝突座標配列
            ContactPoint2D[] contactPoint2Ds = collision.contacts;

            // 要素数分ループ
            foreach (ContactPoint2D contactPoint2D in contactPoint2Ds)
            {
                // 衝突座標に加わった力
                float impulse = contactPoint2D.normalImpulse;

                // 衝撃が大きければ
                if(impulse > 0.005f)
                {
                    // サウンド再生
                    AudioManager.GetInstance().SoundBall();
                }
            }
        }

        // 指定タグならば
        if (_isGoal == false && collision.gameObject.tag == "Goal")
        {
            // ゴールしたフラグをオン
            _isGoal = true;
            // 垂直方向の速度をゼロ
            _rigid.velocity = new Vector2(velX, 0.0f);
            // クリア
            _gameLayer.Clear();
        }
    }
}
