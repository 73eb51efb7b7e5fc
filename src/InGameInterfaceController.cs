using UnityEngine;

/// <summary>
/// InGame Interface controller. Connect the view with the model componet for the main game scene (1st level)
/// </summary>
public class InGameInterfaceController : GenericInterfaceController {


		//Visual objects
		public Transform accButton;
		public Transform fireButton;
		public SpriteRenderer fireButtonIcon;
		public Sprite chopperIcon;
		public Sprite fireIcon;
		public GameObject damageIndicator;
		
		public GameObject leftArrow;
		public GameObject rightArrow;
		
		/// <summary>
		/// Fixed sizes here are defaults; values set in the editor replace them.
		/// </summary>
		public GameObject[] buttons = new GameObject[3];
		public GameObject[] buttonIcons = new GameObject[3];
		public Sprite[] buttonSprites = new Sprite[4];

		public GameObject[] lightIcons = new GameObject[3];
		public Sprite[] lightSprites = new Sprite[4];
	

	//Initiate InGame Interface View class
	public override void Start()
	{
		base.Start();
		// The view is added after base setup so it can read these fields once the controller is
		// initialised.
		gameObject.AddComponent<InGameInterfaceView>();
	}
}
