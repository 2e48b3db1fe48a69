/*
 * Tracks a daily coin reward cycle in PlayerPrefs by storing a due timestamp and the index of the
 * next reward in the serialized list. GetTimeRest returns the time left until that due time and
 * first creates one 24 hours ahead if none is saved. GetReward wraps the stored index into the
 * list's range, saves a new due time and the next index, credits that reward's coins, and then
 * shows a message after a delay. ResetReward restarts the cycle at the first reward with a fresh
 * due time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Mirelix{
public class DailyRewardController : MonoBehaviour {
    [SerializeField]private List<Reward> rewards;
    private string saveNextrewardTimeStamp = "next_reward";
    private string saveNextRewardKey = "last_reward";
    private int hours = 24;
    
    private int minutes = 0;
    
    private SlotPlayer MPlayer {
        get {return SlotPlayer.Instance;}
    }
    private SlotGuiController MGui {
        get {return SlotGuiController.Instance;}
    }
    private SlotSoundController MSound {
        get {return SlotSoundController.Instance;}
    }
    
    private void SetNewRewardTime()
    {
        DateTime next = DateTime.Now.AddHours(hours).AddMinutes(minutes);
        
        // Invariant culture keeps the saved text format the same whatever the device locale is.
        PlayerPrefs.SetString(saveNextrewardTimeStamp, next.ToString(CultureInfo.InvariantCulture));
        UnityEngine.Debug.Log("next reward: "+(DateTime.Now + new TimeSpan(hours, minutes, 0)));
    }

    public TimeSpan GetTimeRest()
    {
        if (!PlayerPrefs.HasKey(saveNextrewardTimeStamp)) SetNewRewardTime();
        // The result is negative once the due time has passed.
        return GlobalTimer.DTFromSring(PlayerPrefs.GetString(saveNextrewardTimeStamp)) - DateTime.Now;
    }
    
    public void GetReward()
    {
        // If no rewards are configured, nothing is saved or granted.
        if (rewards == null || rewards.Count == 0) return;
        int value = PlayerPrefs.GetInt(saveNextRewardKey, 0);
        // Mathf.Repeat wraps the index, so with 7 rewards a stored 7 gives 0 and a stored 9 gives
        // 2, and the cycle restarts after the last reward.
        value = (int)Mathf.Repeat(value, rewards.Count);
        
        UnityEngine.Debug.Log("get reward: "+value+" : "+rewards[value]);
        
        // The due time, next index and coins are saved at once; the coroutine only shows the
        // message, so leaving the scene before it ends loses nothing.
        SetNewRewardTime();
        PlayerPrefs.SetInt(saveNextRewardKey, value+1);
        MPlayer.AddCoins(rewards[value].coins);
        
        StartCoroutine(GetRewardC(rewards[value]));
    }
    
    IEnumerator GetRewardC(Reward reward)
    {
        yield return new WaitForSeconds(1.5f);
        MGui.ShowMessageDailyReward("Daily Reward!!!", "Your reward: "+reward, 3.0f, ()=>{});
    }

    public void ResetReward()
    {
        PlayerPrefs.SetInt(saveNextRewardKey, 0);
        SetNewRewardTime();
    }
}

[Serializable] public class Reward
{
    public int coins;

    public override string ToString()
    {
        return coins+"";
    }
}}
