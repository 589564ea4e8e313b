using System;
using UnityEngine;

/// <summary>
/// Counts a reward wait down to zero, one second at a time, then shows the money balloon and hides
/// this object.
/// </summary>
public class TimerGetReawrdBehaviour : MonoBehaviour {
    public TextMesh timeText;
    public BallonMoneyBehaviour ballonMoney;

    int secondsCount;
    int minutesCount;
    int hoursCount;
    float currentTimeToDecrease = 0;
    bool decrease = false;

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update () {
        // Ticks only while time remains, after SetTimeToRegressive, and while the selected level's
        // gift is not yet available.
        if ((secondsCount > 0 || minutesCount > 0 || hoursCount > 0) && decrease && !PlayerStatsController.CanGetGift(PlayerStatsController.GetNameLevelSelected()))
        {
            currentTimeToDecrease += Time.deltaTime;
            if (currentTimeToDecrease > 1)
            {
                // Time past the second is kept, so the countdown keeps to real time.
                currentTimeToDecrease -= 1;

                secondsCount--;
                // Borrows a minute once seconds go below 0, e.g. 00:02:00 becomes 00:01:59.
                if (secondsCount < 0)
                {
                    if (minutesCount > 0 || hoursCount > 0)
                    {
                        secondsCount = 59;
                        minutesCount--;
                    }
                }
                // Borrows an hour once minutes go below 0, e.g. 01:00:00 becomes 00:59:59.
                if (minutesCount < 0)
                {
                    if (hoursCount > 0)
                    {
                        minutesCount = 59;
                        hoursCount--;
                    }
                }

                this.timeText.text = hoursCount.ToString("D2") + ":" + minutesCount.ToString("D2") + ":" + secondsCount.ToString("D2");
            }
        }
        else if (secondsCount <= 0 && minutesCount == 0 && hoursCount == 0 && PlayerStatsController.GetDomain(PlayerStatsController.GetNameLevelSelected()) == DomainLevel.COWBOY)
        {
            this.ballonMoney.ShowBallon();
            hideItem(gameObject);
        }
	}

    /// <summary>
    /// Uses only the Hours, Minutes and Seconds parts, so whole days in the span are dropped, e.g.
    /// 1 day 02:00:00 counts down from 02:00:00.
    /// </summary>
    public void SetTimeToRegressive(TimeSpan time)
    {
        hoursCount = time.Hours;
        minutesCount = time.Minutes;
        secondsCount = time.Seconds;
        decrease = true;
        // Starting at 1 lets the first tick happen on the next frame with any positive deltaTime.
        currentTimeToDecrease = 1;
    }

    /// <summary>
    /// Makes the object invisible and untouchable while keeping it active, so Update keeps running.
    /// </summary>
    private void hideItem(GameObject item)
    {
        // Hide the renderer
        Renderer[] renderers = item.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            r.enabled = false;
        }
        if (item.GetComponent<Renderer>() != null)
        {
            item.GetComponent<Renderer>().enabled = false;
        }
        // Disable the collider
        if (item.GetComponent<Collider>() != null)
        {
            item.GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// Reverses hideItem by enabling every renderer and the collider again.
    /// </summary>
    private void showItem(GameObject item)
    {
        Renderer[] renderers = item.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            r.enabled = true;
        }
        if (item.GetComponent<Renderer>() != null)
        {
            item.GetComponent<Renderer>().enabled = true;
        }
        if (item.GetComponent<Collider>() != null)
        {
            item.GetComponent<Collider>().enabled = true;
        }
    }
}
