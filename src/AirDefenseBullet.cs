/*
 * Bullet that flies off in a random upward direction and tilts its sprite to match when
 * OnInitFinish runs.
 */
using UnityEngine;

public class AirDefenseBullet : BulletBase
{
    float angle;
    public AirDefenseBullet(int id, Vector3 pos, TowerBase master) : base(id, pos, master)
    {
    }
    private void RandomDir()
    {
        float randAngle = Random.Range(0f, 90f);
        float dis = 45;
        // randAngle in 0..90 plus 45 gives 45..135 degrees, so the sine, and with it Dir.y, is
        // positive; for example, 45 gives 90, straight up.
        float targetAngle = randAngle + dis;
        float x = Mathf.Cos(targetAngle / 180 * Mathf.PI);
        float y = Mathf.Sin(targetAngle / 180 * Mathf.PI);
        Dir = new Vector3(x, y, 0);
        // The sprite rotation is offset by -90, so 90 degrees (straight up) means no tilt.
        angle = targetAngle - 90;
    }
    protected override void OnInitFinish()
    {
        RandomDir();
        // Expects the model to have a child named "1".
        Transform spriteShape = Model.transform.Find("1");
        spriteShape.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }
}
