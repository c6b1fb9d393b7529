/*
 * Plays the ball sound for each contact whose normal impulse is above 0.005 and flattens the ball
 * onto Goal-tagged objects, with no sound-setting check, goal flag or clear call.
 */
using UnityEngine;

/// <summary>
/// Every Goal hit repeats the flattening, so a velocity of (3, -5) becomes (3, 0).
/// </summary>
public class BallClear : MonoBehaviour
{
    // 衝突したときに呼ばれる
    void OnCollisionEnter2D(Collision2D collision)
    {
        // 衝突配列
        ContactPoint2D[] cont2Ds = collision.contacts;

        // 要素数でループ
        foreach (ContactPoint2D cont2D in cont2Ds)
        {
            // 衝突座標の反発力
            float impulse = cont2D.normalImpulse;

            // 衝撃が大きければ
            if (impulse > 0.005f)
            {
                // サウンド再生
                AudioManager.GetInstance().SoundBall();
            }
        }

        // 指定タグならば
        if (collision.gameObject.tag == "Goal")
        {
            // Rigidbody取得
            Rigidbody2D rigid = GetComponent<Rigidbody2D>();
            // 水平方向の速度を取得
            float velX = rigid.velocity.x;
            // 水平方向のみ速度を保存（垂直方向を消す）
            rigid.velocity = new Vector2(velX, 0.0f);
        }
    }
}
