/*
 * Shows hours and minutes on two number images separated by a colon that can blink. Blinking is a
 * 0.5-second InvokeRepeating started in Init and cancelled in Format. SetAt shows a clock time,
 * and SetAtRemain shows the time left until a future moment through SetTimeSpan.
 */
using UnityEngine;
using System;

using Beltelio;
using Beltelio.Scene;
using Beltelio.Util;


/// <summary>
/// グローバルナビの時計
/// </summary>
public class GlobalNaviClock : BaseScript
{
    [SerializeField]
    private NumberImage _left;
    [SerializeField]
    private NumberImage _right;
    [SerializeField]
    private GameObject _colons;
    [SerializeField]
    private bool _enableColonBlink;

    /// <summary>
    /// Init
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (_enableColonBlink)
        {
            // The first toggle comes after 0.5 s and then every 0.5 s, so the colon completes one
            // on/off cycle each second.
            this.InvokeRepeating("BlinkColon", 0.5f, 0.5f);
        }
    }

    /// <summary>
    /// フォーマット
    /// </summary>
    public override void Format()
    {
        base.Format();

        this.CancelInvoke("BlinkColon");
    }

    /// <summary>
    /// コロンの点滅
    /// </summary>
    void BlinkColon()
    {
        if (_enableColonBlink)
        {
            // 点滅
            _colons.SetActive(!_colons.activeSelf);
        }
        else
        {
            // If the flag is turned off at runtime, the repeat cancels itself and leaves the colon
            // visible.
            this.CancelInvoke("BlinkColon");
            _colons.SetActive(true);
        }
    }


    /// <summary>
    /// 数値でセットする
    /// </summary>
    /// <param name="leftNum"></param>
    /// <param name="rightNum"></param>
    public void SetNumber(int leftNum, int rightNum)
    {
        _left.SetNumber(leftNum);
        _right.SetNumber(rightNum);
    }

    /// <summary>
    /// 時刻を時:分で表示
    /// </summary>
    public void SetAt(DateTime date)
    {
        this.SetNumber(date.Hour, date.Minute);
    }

    /// <summary>
    /// 時間を時:分で表示
    /// </summary>
    public void SetTimeSpan(TimeSpan  timeSpan, bool enableCount = true)
    {
        // Only the Hours and Minutes components are used, so whole days drop out: 1 day 2 h 5 min
        // shows 2 and 5.
        this.SetNumber(timeSpan.Hours, timeSpan.Minutes);
    }

    /// <summary>
    /// 未来時刻を渡せば、差分の表示
    /// </summary>
    public void SetAtRemain(DateTime date, bool enableCount = true)
    {
        // A date already in the past gives a negative span with negative components.
        var remainTime = date - DateTimeUtil.Now;
        this.SetTimeSpan(remainTime, enableCount);
    }
}
