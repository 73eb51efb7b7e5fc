using UnityEngine;
using System.Collections.Generic;

// SKELETON
public class RetroPrinterScriptBasic : MonoBehaviour
{
	public void StartWriteText(List<string> pieces) { }
}
