/*
 * Counts a TextMesh up toward a goal in timed steps and plays a sound on each step. While maxValue
 * is nonzero, Update calls IncreaseValue every duration seconds. In number mode the text is
 * parsed, raised by valueToIncrease and capped at maxValue, and once the cap is reached maxValue
 * is set to 0, which stops the counting. In time mode maxValue is drained instead, and the text
 * shows minutes:seconds.
 */
using UnityEngine;

public class IncreaseNumberBehaviour : MonoBehaviour {

    public int maxValue;
    public AudioClip soundIncrease;
    public int valueToIncrease = 1;
    public float duration = 0.3f;
    public bool isTime;

    private float currentTime;
    private System.DateTime date;

    private int seconds;
    private int minutes;

	void Start () {
        
	}
	
	void Update () {
        // A maxValue of 0 stops all counting.
        if(maxValue != 0){
            this.currentTime += Time.deltaTime;
            if(this.currentTime > duration){
                IncreaseValue();
                this.currentTime = 0f;
            }
        }
	}

    void IncreaseValue(){
        if (!isTime)
        {
            // The text must hold an integer, or int.Parse throws.
            if (int.Parse(gameObject.GetComponent<TextMesh>().text) < maxValue)
            {
                gameObject.GetComponent<TextMesh>().text = (int.Parse(gameObject.GetComponent<TextMesh>().text) + valueToIncrease).ToString();

                // The last step is clamped; for example, text 9 with maxValue 10 and step 3 gives
                // 12, which is shown as 10.
                if(int.Parse(gameObject.GetComponent<TextMesh>().text) > this.maxValue){
                    gameObject.GetComponent<TextMesh>().text = this.maxValue.ToString();
                }

                if (soundIncrease != null)
                {
                    AudioManager.PlaySFX(soundIncrease, false);
                }
            }
            else
            {
                this.maxValue = 0;
            }
        }
        else
        {
            // In time mode maxValue is the amount left to count, so it drains by the same step the
            // seconds grow; the last step is cut to what is left, as in the integer mode.
            int step = Mathf.Min(valueToIncrease, this.maxValue);
            this.maxValue -= step;
            this.seconds += step;
            // Only one minute rolls over per step; for example, seconds 58 plus a step of 5 gives
            // 63, shown as 01:03.
            if (seconds > 59)
            {
                this.minutes++;
                this.seconds = this.seconds - 60;
            }
            gameObject.GetComponent<TextMesh>().text = this.minutes.ToString("D2") + ":" + this.seconds.ToString("D2");

            if (soundIncrease != null)
            {
                AudioManager.PlaySFX(soundIncrease, false);
            }

            if(maxValue < 0){
                maxValue = 0;
            }
        }
    }

    /// <summary>
    /// Subtracts from the number currently shown and clamps at zero; for example, text 3 minus 5
    /// shows 0. It does not change maxValue.
    /// </summary>
    public void DecreaseValue(int valueToDecrease)
    {
        gameObject.GetComponent<TextMesh>().text = (int.Parse(gameObject.GetComponent<TextMesh>().text) - valueToDecrease).ToString();
        if (int.Parse(gameObject.GetComponent<TextMesh>().text) < 0)
        {
            gameObject.GetComponent<TextMesh>().text = "0";
        }
    }
}
