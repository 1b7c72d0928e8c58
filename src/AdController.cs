/*
 * Holds the reward tables and a count-up timer, and picks a random reward as a string. The timer
 * starts at TrialCD minutes converted to seconds in Awake. It climbs each frame until it reaches
 * 600, is read through getcdtime and is zeroed by Setcdtime. GetRandomReward first drops crampon
 * and jersey entries that are already purchased, then rolls 1 to 100 against cumulative
 * probability bands. The result is either an amount from RandomCoin or RandomTicket, or an
 * equipment name.
 */
using UnityEngine;

public class AdController : MonoBehaviour {

    public static AdController instance;
    public float MenuDelayTime;
    public float PauseDelayTime;
    public float OverDelayTime;

    private float TrialCDtime = 0f;             //足球推送时间
    [Header("足球推送CD")]
    public float TrialCD = 2f;                  //足球推送时间CD
    //几率
    [Header("金币概率eg：0.7")]
    public float ProCoin;
    [Header("绿票概率eg：0.2")]
    public float ProTicket;
    [Header("球鞋概率eg：0.05")]
    public float ProCrampon;
    [Header("球衣概率eg：0.05")]
    public float ProJersey;

    //清单
    [Header("金币清单:3000")]
    public int[] RandomCoin;
    [Header("绿票清单:2")]
    public int[] RandomTicket;
    [Header("球鞋清单:Crampon4")]
    public string[] RandomCrampon;
    [Header("球衣清单:Jersey3")]
    public string[] RandomJersey; 

    void Awake()
    {
        // Only the first instance to wake is kept as instance.
        if (instance == null)
        {
            instance=this;
        }

        // For example, TrialCD 2 means 120 seconds have already elapsed at start.
        TrialCDtime = TrialCD * 60;
    }

    public float getcdtime()
    {
        return TrialCDtime;
    }

    public void Setcdtime()
    {
        TrialCDtime = 0;
    }

    void Update()
    {
        // Counting stops once 600 is reached, though the last frame can overshoot by one
        // deltaTime.
        if (TrialCDtime < 600)
        {
            TrialCDtime += Time.deltaTime;
        }
    }

    public string GetRandomReward()
    {
        //清理解锁过的装备
        string[] realCrampon = new string[10];
        string[] realJersey = new string[10];
        int countcrampon = 0;
        int countjersey = 0;

        // Entry names must end in a number after a 7-character prefix, so "Crampon4" parses to 4.
        // The list must be consecutive, since entry i is checked against storeCrampon[first + i].
        // The buffers above hold up to 10 kept entries.
        if (RandomCrampon.Length != 0)
        {
            int first = int.Parse(RandomCrampon[0].Substring(7));
            for (int i = 0; i < RandomCrampon.Length; ++i)
            {
                if (Setting.storeCrampon[first + i].opened != (int)BUTTON_STATE.PURCHASED)
                {
                    realCrampon[countcrampon] = RandomCrampon[i];
                    countcrampon++;
                }
            }
        }

        if (RandomJersey.Length != 0)
        {
            // This uses the same scheme with a 6-character prefix, so "Jersey3" parses to 3.
            int first = int.Parse(RandomJersey[0].Substring(6));
            for (int i = 0; i < RandomJersey.Length; ++i)
            {
                if (Setting.storeJersey[first + i].opened != (int)BUTTON_STATE.PURCHASED)
                {
                    realJersey[countjersey] = RandomJersey[i];
                    countjersey++;
                }
            }
        }

        // Integer Range excludes the upper bound, so the roll is 1 to 100. The bands are
        // cumulative: with 0.7, 0.2, 0.05 and 0.05, rolls 1-70 give coins, 71-90 tickets, 91-95 a
        // crampon and 96-100 a jersey.
        int randompro = Random.Range(1, 101);
        if (randompro <= ProCoin * 100)
        {
            return GetRandonCoin();
        }
        else if (randompro <= (ProCoin + ProTicket) * 100)
        {
            return GetRandonTicket();
        }
        else if (randompro <= (ProCoin + ProTicket + ProCrampon) * 100)
        {
            // When every listed crampon is purchased, this band falls back to a coin amount.
            if (countcrampon != 0)
            {
                int randomCrampon = Random.Range(0, countcrampon);
                return realCrampon[randomCrampon];
            }
            else
            {
                return GetRandonCoin();
            }
        }
        else
        {
            // When no jersey is left, this band falls back to a ticket amount.
            if (countjersey != 0)
            {
                int randomJersey = Random.Range(0, countjersey);
                return realJersey[randomJersey];
            }
            else
            {
                return GetRandonTicket();
            }
        }
    }

    public string GetRandonCoin()
    {
        // RandomCoin must not be empty; one entry is returned as text.
        int randomCoin=Random.Range(0,RandomCoin.Length);
        return RandomCoin[randomCoin].ToString();
    }

    public string GetRandonTicket()
    {
        int randomTicket = Random.Range(0, RandomTicket.Length);
        return RandomTicket[randomTicket].ToString();
    }
}
