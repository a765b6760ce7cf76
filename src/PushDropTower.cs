/*
 * Lurker tower that hits a single target with a drop debuff constructed with 30.
 */
using System.Collections.Generic;
using UnityEngine;

public class PushDropTower : LurkerTower
{
    public PushDropTower(int id, Vector3 pos) : base(id, pos)
    {
        attack = new OneToOneAtk(this, new FeelerRectAll(this, 0));
        attack.BuffList = new List<BuffBase>() { new DropDebuff(30f) };
    }

    public override void Execute()
    {
        base.Execute();
        // This check runs after the base countdown. The body animation therefore restarts, if
        // idle, during the last 0.1 s before an attack.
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
}
