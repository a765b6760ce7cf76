/*
 * Unit AI state that raises a unit by one layer with an overshooting tween. Setup waits for the
 * first Execute in which the unit has a model; it then raises the layer, starts the tween toward
 * that layer's height and plays a sound. SwitchAI counts 1.1 of DeltaTime down to zero, then
 * removes the tween component and hands the unit to UnitAIMove.
 */
using UnityEngine;

//单元AI--跳跃
public class UnitAIJump : UnitAIBase
{
    //层数高度
    protected int layerHeight;
    private bool isFrist = true;
    protected float duraTime = 1.1f;
    public UnitAIJump(UnitBase unit) : base(unit)
    {
    }

    //加载动画
    protected void AddTween()
    {
        // The layer is raised first so the height lookup below uses the new layer.
        unit.LayerUp();
        layerHeight = BattleUI.Instance.GetLineHigth(unit.Layer);
        TweenPosition tween = unit.Model.GetComponent<TweenPosition>();
        if(tween == null)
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
        // A curve key of value 1.1 at 60% of the tween makes the unit rise past the target height
        // before settling on it.
        tween.animationCurve.AddKey(0.6f, 1.1f);
        // At 1.0 the tween is slightly shorter than the 1.1 countdown, so it ends before its
        // component is removed.
        tween.duration = duraTime - 0.1f;
        //将动画返回到开始状态并进行播放
        tween.ResetToBeginning();
        tween.PlayForward();
    }

    public override void Execute()
    {
        base.Execute();

        // isFrist makes Init run only once; the model check delays setup until the unit's model
        // exists.
        if(isFrist && unit.Model != null)
        {
            Init();
        }

    }

    //初始化
    void Init()
    {
        isFrist = false;
        AddTween();
        AudioTools.PlaySound("jump_soundpkg");
    }

    //切换AI
    protected override void SwitchAI()
    {
        base.SwitchAI();
        duraTime -= BattleFunction.DeltaTime;
        if(duraTime <= 0)
        {
            TweenPosition tween = unit.Model.GetComponent<TweenPosition>();
            if (tween != null)
            {
                // Removing the component means the next TweenPosition added to this model starts
                // from a default curve without the overshoot key.
                GameObject.Destroy(tween);
            }
            unit.AI = new UnitAIMove(unit);
        }
    }
}
