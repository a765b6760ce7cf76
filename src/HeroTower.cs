/*
 * Player-aimed hero tower that fires toward the pointer's target position while the left mouse
 * button is held. Each frame UpdateHero ignores a pointer below a fixed height and requires the
 * button to be held through a short preheat. After that, HeroExecute aims from the spawn point and
 * Attack paces shots with the inherited CD. Once initialised, the tower swaps its own model for
 * the hero model from the battle UI and drives that model's Animator.
 */
using System;
using UnityEngine;

public class HeroTower : TowerBase
{
    private Animator animator;
    private float HeroPreheatTimer;
    private float HeroPreheat = 0.2f;

    public HeroTower(int id, Vector3 pos) : base(id, pos)
    {
        // Shots start 75 units above the battle UI's die position. CD 0 lets the first shot go out
        // without waiting a cooldown.
        SpawnPoint = BattleUI.Instance.GetDiePos() + Vector3.up * 75f;
        CD = 0;
    }

    public override void Execute()
    {
        UpdateHero();
    }

    private float GetInvalid()
    {
        return -510f;
    }

    private void UpdateHero()
    {
        float mouseY = CommonFunction.GetMousePos().y;
        // A pointer below -510 counts as outside the aiming area. The target marker is hidden and
        // the preheat timer keeps its value.
        if (mouseY < GetInvalid())
        {
            MainUI.Instance.CloseTarget();
            return;
        }

        if (Input.GetMouseButton(0))
        {
            // Example: at 0.05 s per frame the fourth held frame reaches 0.2 and firing starts.
            // From then on every held frame calls HeroExecute, and Attack's cooldown decides
            // whether a bullet is created.
            HeroPreheatTimer += BattleFunction.DeltaTime;
            if (HeroPreheatTimer >= HeroPreheat)
            {
                HeroExecute();
                MainUI.Instance.OpenTarget();
            }
        }
        else
        {
            MainUI.Instance.CloseTarget();
            HeroPreheatTimer = 0;
        }
    }

    private void HeroExecute()
    {
        Vector3 startPos = SpawnPoint;
        Vector3 targetPos = CommonFunction.GetTargetPos();
        Vector3 dir = targetPos - startPos;
        dir = dir.normalized;
        Attack(dir);
    }

    private void turnHero(bool wouldRight)
    {
        Transform body = Model.transform.Find("body");
        Vector3 heroMod = body.localScale;
        float mod = Mathf.Abs(heroMod.x);
        float xValue = wouldRight ? mod : -mod;
        body.localScale = new Vector3(xValue, heroMod.y, heroMod.z);
    }

    public void Attack(Vector3 dir)
    {
        // CD counts down only while firing is requested. A bullet is created on the first call
        // where CD drops below zero, and CD then resets to MaxCD.
        CD -= BattleFunction.DeltaTime;
        if (CD >= 0)
        {
            return;
        }
        if (CD < 0.2f)
        {
            Play();
        }
        CD = MaxCD;
        Vector3 startPos = SpawnPoint;
        BulletBase bullet = BulletManager.Instance.CreateBullet(this, startPos, BulletID);
        bullet.Dir = dir;
    }

    private void Play()
    {
        if (animator == null)
        {
            return;
        }
        animator.Play("Shot");
    }

    private Transform GetBodytex()
    {
        return Model.transform.Find("bodyTex");
    }

    protected override void OnInitFinish()
    {
        UnityEngine.Object.Destroy(Model);
        Model = BattleUI.Instance.GetHeroModel();
        GameObject body = GetBody();
        animator = body.transform.Find("Animation").GetComponent<Animator>();
        animator.enabled = true;
    }

    protected override void OnDestroy()
    {

    }
}
