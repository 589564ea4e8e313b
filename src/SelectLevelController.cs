using UnityEngine;

/// <summary>
/// The level map's controller. While the whole map is visible no level is shown selected; a level
/// is shown selected by its mark while its display is open.
/// </summary>
public class SelectLevelController : MonoBehaviour {
	
	/// <summary>
	/// True while the whole map shows, false while a level's display is open.
	/// </summary>
	public bool mapCompletVisible = true;
	
	/// <summary>
	/// The mark of each level on the map that shows it selected.
	/// </summary>
	public Renderer[] selectedMarks;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Hides every level's selected mark and leaves the map as the place selected, as on entering it.
	/// </summary>
	public void UnselectAllLevels() {
		for (int i = 0; i < selectedMarks.Length; i++)
		{
			selectedMarks[i].enabled = false;
		}
		PlayerStatsController.SetNameLevelSelected("SelectLevel");
	}
}
