/*
 * Counts time on a label, up or down, in whole seconds. SetTimeUp or SetTimeDown records the start
 * and begins running. Update refreshes the text at most every half second, as HH:MM:SS or as a
 * plain number when SetOnlySecond or SetOnlyMinute was called. When a countdown reaches zero, it
 * calls the registered action once and stops.
 */
using UnityEngine;
using System;

public class UILabelTimeUpDownCount : MonoBehaviour
{
	private int startTime;
	private int countTime;
	private bool isUp = false;
	private bool isRun = false;
    private bool bOnlySecond = false;
    private bool bOnlyMinute = false;
    private string tipStr = "";
    private int maxNum = 0;
	/// <summary>
	/// Starts above the 0.5 threshold, so the first running Update refreshes the text at once.
	/// </summary>
	private float updateTime = 5.0f;
	
    public void SetMax(int num)
    {
        maxNum = num;
    }
	
	public void SetTimeUp(int time)
	{
		// Time.time is truncated, so counting works in whole seconds from here.
		this.startTime = (int)Time.time;
		this.countTime = time;
		isUp = true;
		this.isRun = true;
	}

    public void SetTipString(string tip)
    {
        this.tipStr = tip;
    }
	
	public void SetTimeDown(int time)
	{
		this.startTime = (int)Time.time;
		this.countTime = time;
		isUp = false;
		this.isRun = true;
	}
	
	public void AddTime(int time)
	{
		// Adds to the base value: a countdown ends later, and a count-up shows a larger figure.
		this.countTime += time;
	}

    /// <summary>
    /// 设置只显示秒
    /// </summary>
    public void SetOnlySecond()
    {
        bOnlySecond = true;;
    }


    public void SetOnlyMinute()
    {
        bOnlyMinute = true;
        
    }

	
	void Awake()
	{
		label = gameObject.GetComponent<UILabel>();
		label.text = string.Empty;
	}

	UILabel label;
	System.Action BackAction;
	
	// Update is called once per frame
	void Update ()
	{
		if( !isRun )
		{
			return;
		}
		updateTime += Time.deltaTime;
		if(updateTime < 0.5f)
		{
			return;
		}
		updateTime = 0f;
		int passtime = (int)Time.time - startTime;
        int showtime = 0;
        if (isUp)
            showtime = countTime + passtime;
        else
        {
            showtime = countTime - passtime;
            if (showtime < 0)
                showtime = 0;
            // Without a registered action, the countdown keeps running and keeps showing zero.
            if(showtime == 0)
                if(BackAction != null)
                {
                    BackAction();
                    isRun = false;
                    BackAction = null;
                }
        }
		
		if( bOnlyMinute )
		{
			// Rounds up to minutes: 125 seconds shows 3, and zero shows 1.
			showtime = showtime / 60 + 1;				
		}
		
		if (bOnlySecond == false && bOnlyMinute == false)
		{

            if (showtime <= 0)
            {
                label.text = tipStr + "00:00:00";
                return;
            }
			
			string countDown = string.Empty;


			// 3725 seconds gives "01:02:05"; hours are not capped, so 100 hours prints "100:".
			int h = showtime / 3600;
            

			if ( h < 10)
			{
				countDown += "0" + h + ":" ;
			}
			else
			{
				countDown += h + ":";
			}
			
			int m = showtime%3600/60;
			
			
			if ( m < 10)
			{
				countDown +="0"+m+":";
			}
			else
			{
				countDown += m+":";
			}
			
			int s = showtime%60;
			
			if( s< 10)
			{
				countDown+="0"+s;
			}
			else
			{
				countDown+=s;
			}
			label.text = tipStr + countDown;
		}
		else
		{
            // The cap applies only when maxNum is positive.
            if (maxNum > 0 && showtime > maxNum)
                showtime = maxNum;
            label.text = tipStr +showtime;
		}
	}
	
    /// <summary>
	/// 1124 返回时间走完的消息
    /// </summary>
	public void RegiserTimeFunc(System.Action back)
	{
		BackAction = back;
	}
}
