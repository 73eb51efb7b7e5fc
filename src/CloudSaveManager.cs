using UnityEngine;

// SKELETON
public class CloudSaveManager : ICloudSave<SavedProperties>
{
	public event LoadingDone onCloudLoadingDone;
}
