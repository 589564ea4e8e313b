// Stand-in for the Etcetera plugin's event manager (EtceteraManager): the native review prompt and
// mail composer never open here, so their results come only when a test calls (the test's entry):
//   EtceteraManager.FireReviewPromptAnswered(buttonTitle)  -- the player answered the review prompt
//   EtceteraManager.FireMailComposerFinished(result)       -- the mail composer closed ("Sent", ...)
using System;

public class EtceteraManager
{
	public static event Action<string> reviewPromptAnsweredEvent;
	public static event Action<string> mailComposerFinishedEvent;

	// Test entries.
	public static void FireReviewPromptAnswered(string buttonTitle)
	{
		if (reviewPromptAnsweredEvent != null) reviewPromptAnsweredEvent(buttonTitle);
	}

	public static void FireMailComposerFinished(string result)
	{
		if (mailComposerFinishedEvent != null) mailComposerFinishedEvent(result);
	}
}
