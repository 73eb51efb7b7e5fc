using UnityEngine;

// SKELETON
public class SaveManager : ISave<SavedProperties>, ISave<SavedPacks>
{
	public event LoadingDone onLoadingDone;
	public void TriggerLoadingDoneEvent(LoadMessages errorMessage) { }
	public void Save(SavedProperties dataToSave) { }
	public void Save(SavedPacks dataToSave) { }
	public SavedProperties Load() { return null; }
	SavedPacks ISave<SavedPacks>.Load() { return null; }
}
