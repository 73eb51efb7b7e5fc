using UnityEngine;

/// <summary>
/// There is no cloud service here: sign-in and cloud saves are not rebuilt. This stand-in never
/// raises onCloudLoadingDone, so it never delivers a save; the boot scene leaves cloudSave off and
/// GameManager loads the local save through SaveManager.
/// </summary>
public class CloudSaveManager : ICloudSave<SavedProperties>
{
	public event LoadingDone onCloudLoadingDone;
}
