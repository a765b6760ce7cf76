/*
 * Lurker tower that turns into a rolling stone after its first attack. OnAttack starts the
 * movement and a spin tween on the body. Move then carries the model horizontally toward and past
 * the centre, and the tower destroys itself once it leaves the band from -400 to 400.
 */
using System.Collections.Generic;
using UnityEngine;

public class RollingStoneTower : LurkerTower
{
    private bool canMove = false;
    private Vector3 dir = Vector3.zero;
    public RollingStoneTower(int id, Vector3 pos) : base(id, pos)
    {
        SpawnPoint = new Vector3(0f, 50f, 0);
        attack = new OneToMoreAtk(this, new FeelerRectAll(this, 90f));
        attack.BuffList = new List<BuffBase>() { new SquashDebuff(30f) };
    }

    public override void Execute()
    {
        base.Execute();
        Move();
    }

    private void Move()
    {
        if (!canMove) return;
        // Example: a stone starting at x = 300 moves left at 150 units per second and is removed
        // after about 4.7 s, when it reaches x = -400.
        float speed = 150f;
        Model.transform.localPosition += speed * BattleFunction.DeltaTime * dir;
        float posX = Model.transform.localPosition.x;
        if (posX >= 400f || posX <= -400f)
        {
            TowerManager.Instance.DestroyTower(this);
        }
    }

    protected override void OnInitFinish()
    {
        base.OnInitFinish();
        dir = Model.transform.localPosition.x >= 0 ? Vector3.left : Vector3.right;
        // Stones at x >= 0 get scale (-1, 1, 1), mirroring the art to face left, the way they
        // roll.
        Model.transform.localScale = Model.transform.localPosition.x >= 0 ? Vector3.one - 2 * Vector3.right : Vector3.one;
    }

    public override void OnAttack()
    {
        canMove = true;
        TweenRotation tween = Model.transform.Find("body").GetComponent<TweenRotation>();
        tween.ignoreTimeScale = false;
        tween.ResetToBeginning();
        tween.PlayForward();
        tween.enabled = true;
    }
}
