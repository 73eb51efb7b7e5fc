using UnityEngine;
using System.Collections.Generic;

// SKELETON
public class RetroPrinterScriptBasicUsingFrames : MonoBehaviour
{
	public void StartWriteText(List<string> pieces) { }
}
