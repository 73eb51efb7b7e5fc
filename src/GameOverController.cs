using UnityEngine;

/// <summary>
/// GameOver Interface Controller makes the connection between the view and the model componentfor the GameOver Interface
/// </summary>
public class GameOverController : GenericInterfaceController {
	
}
