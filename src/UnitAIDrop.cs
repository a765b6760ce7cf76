/*
 * Unit AI state that lowers a unit by one layer. The constructor decrements the unit's layer at
 * once and starts a position tween to that layer's height. SwitchAI counts down its own timer
 * using BattleFunction.DeltaTime; once the threshold is reached it turns the unit around and hands
 * it to a new UnitAIMove.
 */
using UnityEngine;

//单元AI--下落
public class UnitAIDrop : UnitAIBase
{
    //层数高度
    protected int layerHeight;
    protected float duraTime = 0.3f;
    public UnitAIDrop(UnitBase unit) : base(unit)
    {
        this.unit = unit;

        AddTween();
    }

    //加载动画
    protected void AddTween()
    {
        // The layer is lowered first so the height lookup below uses the new layer.
        unit.Drop();
        layerHeight = BattleUI.Instance.GetLineHigth(unit.Layer);
        TweenPosition tween = unit.Model.GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = unit.Model.AddComponent<TweenPosition>();
        }
        //拿取怪物的位置
        Vector3 v = unit.Model.transform.localPosition;
        //将起点赋予该位置
        tween.from = v;
        tween.ignoreTimeScale = false;
        //终点为x轴不变 与指定行距一致 y轴不变
        tween.to = new Vector3(v.x, layerHeight, v.z);

        // The tween runs for 0.3 − 0.05 = 0.25.
        tween.duration = duraTime - 0.05f;
        //将动画返回到开始状态并进行播放
        tween.ResetToBeginning();
        tween.PlayForward();
    }

    public override void Execute()
    {
        base.Execute();
    }

    //切换AI
    protected override void SwitchAI()
    {
        base.SwitchAI();
        duraTime -= BattleFunction.DeltaTime;
        // duraTime starts at 0.3, so this fires after about 0.08 of accumulated DeltaTime, for
        // example after four steps of 0.02.
        if(duraTime <= 0.22)
        {
            unit.turnDir();
            unit.AI = new UnitAIMove(unit);
        }
    }


    /// <summary>
    /// 删除动画攻缓
    /// </summary>
    private void Destroy()
    {
        TweenPosition tween = unit.Model.GetComponent<TweenPosition>();
        if (tween != null)
        {
            GameObject.Destroy(tween);
        }
    }
}
