/*
 * Unit AI state that walks a unit sideways at its own speed. When the unit reaches the
 * battlefield's turn point in its current direction, it is snapped onto that point, turned around
 * and handed to UnitAIJump.
 */
using UnityEngine;

//单元AI--移动
public class UnitAIMove : UnitAIBase
{
    public UnitAIMove(UnitBase unit) : base(unit)
    {
    }

    public override void Execute()
    {
        base.Execute();
        //根据方向移动
        switch(unit.Dir)
        {
            // Each step moves Speed × DeltaTime along x, for example 0.05 × 20 = 1 unit; any other
            // direction value only logs, and the unit stays where it is.
            case GameDirection.left:
                Move(Vector3.left);
                break;
            case GameDirection.right:
                Move(Vector3.right);
                break;
            default:
                Debug.Log("direction is error:" + unit.Dir);
                break;
        }
    }

    //根据方向移动
    void Move(Vector3 dir)
    {
        //获取当前位置坐标
        Vector3 currentPos = unit.Model.transform.localPosition;
        //计算出方向
        Vector3 newPos = currentPos + dir * unit.Speed * BattleFunction.DeltaTime;
        //移动单元至指定位置
        unit.Model.transform.localPosition = newPos;
    }

    //切换AI
    protected override void SwitchAI()
    {
        // turnP is chosen from the direction before turning, so the unit is clamped to the point
        // it has just reached.
        float turnP = unit.Dir == GameDirection.right ? BattleUI.Instance.turnPointRight : BattleUI.Instance.turnPointLeft;
        Vector3 pos = unit.GetPos();
        if ((pos.x >= BattleUI.Instance.turnPointRight && unit.Dir == GameDirection.right) ||
             pos.x <= BattleUI.Instance.turnPointLeft && unit.Dir == GameDirection.left)
        {
            // Snapping x onto the turn point removes any overshoot from the last step.
            unit.Model.transform.localPosition = new Vector3(turnP, pos.y, pos.z);
            unit.turnDir();
            unit.AI = new UnitAIJump(unit);
        }
    }
}
