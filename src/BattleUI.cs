/*
 * Runs the battle screen as a singleton that asks the panel manager to build its panel, then on
 * Awake plays the opening door sequence and routes each frame to the game's main loop. It holds
 * four fixed lane heights, from bottom to top, used for spawn, death and layer positions. It also
 * finds the enemy, tower, bullet and effect roots by child name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleUI : UILogicBase
{
    static BattleUI _instance = null;
    public static BattleUI Instance
    {
        get
        {
            if (_instance == null)
            {
                // Created on first access and reused after that.
                _instance = new BattleUI();
            }
            return BattleUI._instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.BattleUI);
    }

    private int[] lineHigthAry = new int[] { -437, -168, 104, 383 };

    public int turnPointLeft = -360;
    public int turnPointRight = 360;

    const int LineCount = 4;

    override public void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        this.InitUI();
        // The battle only advances while this panel's behaviour is receiving updates.
        mono.UpdateAction = Update;
    }
    void Update()
    {
        GameContraller.Instance.GameMainLoopUpdate();
    }
    void InitUI()
    {
        TweenPosition door = transform.Find("Door/Mask/DoorFence").GetComponent<TweenPosition>();
        AudioTools.PlaySound("door_soundpkg", 1f, 1f);
        Transform doorObj = transform.Find("Door");
        // The fade starts at 4 and the door is hidden at 9; each callback returns early if the
        // door object is gone by then.
        CommonFunction.Schedule(4, (t) =>
        {
            if (doorObj == null) return;
            TweenAlpha a = doorObj.GetComponent<TweenAlpha>();
            a.ResetToBeginning();
            a.enabled = true;
            a.PlayForward();
        });
        CommonFunction.Schedule(9, (t) =>
        {
            if (doorObj == null) return;
            doorObj.gameObject.SetActive(false);
        });
    }
    public void ShakeBattle()
    {
        TweenPosition anim = transform.GetComponent<TweenPosition>();
        // A shake that is already playing is left alone rather than restarted.
        if (anim.enabled)
            return;
        anim.ResetToBeginning();
        anim.PlayForward();
        anim.enabled = true;
    }
    public int GetLineHigth(int layer)
    {
        // There is no range check, so layer must be 0 to 3.
        return lineHigthAry[layer];
    }
    public Transform GetEnemyRoot()
    {
        return transform.Find("enemyRoot");
    }
    public Transform GetTowerRoot()
    {
        return transform.Find("towerRoot");
    }
    public Vector3 GetEnemyBornPos()
    {
        return new Vector3(-350, lineHigthAry[0], 0);
    }
    public float GetBulletDieLine()
    {
        return -470;
    }
    public Transform GetBulletRoot()
    {
        return transform.Find("bulletRoot");
    }
    public Transform GetEffectRoot()
    {
        return transform.Find("effectRoot");
    }
    public int GetLayerCheck(float height)
    {
        // Returns the lane below the first boundary the height is under. For example, 0 returns
        // -168 and -500 returns -437, while 383 or more falls through to 0.
        for (int i = 1; i < LineCount; ++i)
        {
            if (height < this.lineHigthAry[i])
            {
                return this.lineHigthAry[i - 1];
            }
        }
        return 0;
    }
    public Vector3 GetDiePos()
    {
        // This is the top lane, 383.
        return new Vector3(0, lineHigthAry[lineHigthAry.Length-1], 0);
    }
    public GameObject GetHeroModel()
    {
        return transform.Find("heroRoot/model/Camera/Hero_modelpkg").gameObject;
    }
    public void Release()
    {
        this.CloseUI();
    }
}
