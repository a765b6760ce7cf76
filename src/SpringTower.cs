/*
 * Lurker tower that strikes in one direction only, toward the centre. It replays its body
 * animation in the last 0.1 s before each attack.
 */
using UnityEngine;

public class SpringTower : LurkerTower
{
    public SpringTower(int id, Vector3 pos) : base(id, pos)
    {
        SpawnPoint = new Vector3(0, 50f, 0);
        // A tower right of centre (x > 0) uses the left-facing feeler, and any other tower uses
        // the right-facing one; a tower at x = 0 looks right.
        if (pos.x > 0)
        {
            attack = new OneToMoreAtk(this, new FeelerRectLeft(this, 90f));
        }
        else
        {
            attack = new OneToMoreAtk(this, new FeelerRectRight(this, 90f));
        }
    }

    public override void Execute()
    {
        base.Execute();
        if (CD <= 0.1)
        {
            UISpriteAnimation anim = Model.transform.Find("body").GetComponent<UISpriteAnimation>();
            if (!anim.isPlaying)
            {
                anim.ResetToBeginning();
                anim.Play();
            }
        }
    }

    protected override void OnInitFinish()
    {
        base.OnInitFinish();
        // Towers left of centre get x scale -1, so the art faces right toward the centre.
        Model.transform.localScale = Model.transform.localPosition.x < 0 ? Vector3.one - 2 * Vector3.right : Vector3.one;
    }
}
