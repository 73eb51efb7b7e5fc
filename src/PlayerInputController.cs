using UnityEngine;
using System.Collections;

/// <summary>
/// Turns on-screen button events into the shared UserInput flags that the player and AI read.
/// </summary>
public class PlayerInputController : MonoBehaviour, IPlayerInput {

	public event ScreenControllReleased onScreenControllReleased;
	public event ScreenControllPressed onScreenControllPressed;
	public event ScreenControllClicked onScreenControllClicked;

	/// <summary>
	/// One instance for the life of this component; readers hold the same object, so they see flag
	/// changes without asking again.
	/// </summary>
	UserInput input=new UserInput();

	//Getter function to return the UserInput instance to the players object
	//and the AI
	public UserInput GetInput()
	{
		return input;
	}

	
	void Start ()
	{		
		StartCoroutine(InitializedPlayeInputController());
	}
	
	IEnumerator InitializedPlayeInputController()
	{
		//Load in game input view class and initate the player input view
		PlayerInputView playerInput = gameObject.AddComponent<PlayerInputView>();
		// AddComponent can give null, so it is retried once per frame until the view exists.
		while(playerInput==null)
		{
			playerInput = gameObject.AddComponent<PlayerInputView>();
			yield return null;
		}
		// Runs only after the view exists, letting it raise events back through this controller.
		playerInput.InitiatePlayerInput(this);
	}
	
	/// <summary>
	/// Subscribing here rather than in Start means disabling the component stops button presses
	/// from changing the input.
	/// </summary>
	void OnEnable()
	{
		//Listen to custom events triggered by the UI buttons
		onScreenControllPressed+=ButtonPressedActions;
        onScreenControllReleased+=ButtonReleasedActions;
	}
	
	
	void OnDisable()
	{				
		//Stop Listening to custom events triggered by the UI buttons
		onScreenControllPressed-=ButtonPressedActions;
        onScreenControllReleased-=ButtonReleasedActions;
	}
	
	/// <summary>
	/// Communication from the view to the model
	/// </summary>
	/// <param name="key">Key.</param>
	public void TriggerScreenControllReleasedEvent(Keys key)
	{
		if(onScreenControllReleased !=null)
		{
			// Listeners are outside this class too, so the null check covers the case where none
			// are attached.
			onScreenControllReleased(key);
		}
	}
	
	/// <summary>
	/// Communication from the view to the model
	/// </summary>
	/// <param name="key">Key.</param>
	public void TriggerScreenControllPressedEvent(Keys key)
	{
		DebugMessages.Write("trigger pressed "+key);
		if(onScreenControllPressed !=null)
		{
			onScreenControllPressed(key);
		}
	}
	
	/// <summary>
	/// Communication from the view to the model
	/// </summary>
	/// <param name="key">Key.</param>
	public void TriggerScreenControllClickedEvent(Keys key)
	{
		if(onScreenControllClicked !=null)
		{
			onScreenControllClicked(key);
		}
	}
	
	/// <summary>
	/// Slider tilt was moved functions
	/// </summary>
	/// <param name="value">Value moved by the player.</param>
	void SliderTiltMoved(float value)
	{
		input.tiltValue = value;
	}
	/// <summary>
	/// Slider tilt was released
	/// </summary>
	void SliderTiltReleased()
	{
		// Releasing the slider always returns tilt to zero, whatever value it had.
		input.tiltValue = 0;
	}
	
	//If a UI button is Releases, send a bool to the corespondent input field
	void ButtonReleasedActions(Keys key )
	{
		// Keys not listed leave the input unchanged.
		switch(key)
		{
            case Keys.up:  input.up = false;           break;
			case Keys.down: input.down = false;		break;
			case Keys.left: input.left = false; 	break;
			case Keys.right: input.right = false;	break;
			case Keys.fire: input.fire = false;		break;
		}	
	}
	
	//If a UI button is Pressed, send a bool to the corespondent input field
	void ButtonPressedActions(Keys key)
	{

		switch(key)
		{
            case Keys.up:  input.up = true;           break;
			case Keys.down: input.down = true;		break;
			case Keys.left: input.left = true; 	break;
			case Keys.right: input.right = true;	break;
			case Keys.fire: input.fire = true;		break;
		}	
	}
}
