/*
 * Circle feeler using the base distance test, with radius checkSize or 1.5 times the enemy's Size.
 */
using UnityEngine;

public class FeelerCircle : FeelerBase
{
    public FeelerCircle(IAttacker master,float checkSize =0) : base(master, checkSize)
    { }
}
