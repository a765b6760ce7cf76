/*
 * Unit AI state that pushes a unit backwards, opposite to its facing, at a fixed speed. SwitchAI
 * is empty, so this state never replaces itself.
 */
using UnityEngine;

public class UnitAIRepel : UnitAIBase
{
    RepelDebuff buff;
    float speed;

    public UnitAIRepel(UnitBase unit, RepelDebuff buff) : base(unit)
    {
        this.buff = buff;
        // The push speed is fixed and does not depend on the unit's own Speed.
        speed = 10;
    }

    public override void Execute()
    {
        base.Execute();
        //根据方向移动
        switch (unit.Dir)
        {
            case GameDirection.left:
                // A unit facing left is pushed right, and one facing right is pushed left.
                Repel(Vector3.right);
                break;
            case GameDirection.right:
                Repel(Vector3.left);
                break;
            default:
                Debug.Log("direction is error:" + unit.Dir);
                break;
        }
    }

    //根据方向移动
    void Repel(Vector3 dir)
    {
        //获取当前位置坐标
        Vector3 currentPos = unit.Model.transform.localPosition;
        //计算出方向
        Vector3 newPos = currentPos + dir * speed * BattleFunction.DeltaTime;
        //移动单元至指定位置
        unit.Model.transform.localPosition = newPos;
    }

    //切换AI
    protected override void SwitchAI()
    {
       
    }
}
