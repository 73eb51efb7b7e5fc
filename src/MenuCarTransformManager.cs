/*
 * Switches a menu car between transforms 0 to 3 through a TransformController it attaches on
 * Start. A transform is chosen by calling StartTransform, by ticking one of four inspector flags,
 * by keys 1 to 4, or by an automatic cycle every five seconds after a two-second delay.
 */
using UnityEngine;

public class MenuCarTransformManager : MonoBehaviour {

    TransformController transformController;
    /// <summary>
    /// Static, so it is shared by every instance and reset to 0 by each Start.
    /// </summary>
    public static int currentTransform;
    public bool showButtons = true;

    public bool truck, gun, drill, heli;

    void Start()
    {
        currentTransform = 0;
        transformController = gameObject.AddComponent<TransformController>();
        transformController.InitializeTransformController(currentTransform);
    }

    public void StartTransform(int transformNumber, bool disable = false)
    {
        currentTransform = transformNumber;
        transformController.StartNewTransform( transformNumber, disable );
    }

    public void StartAutotransform()
    {
        InvokeRepeating("AutoTransform", 2, 5);
    }

    public void StopAutotransform()
    {
        CancelInvoke("AutoTransform");
    }

    void AutoTransform()
    {
        currentTransform++;
        // Wraps after 3, so from 3 the next transform is 0.
        if (currentTransform > 3)
        {
            currentTransform = 0;
        }

        StartTransform( currentTransform );
    }

    void Update()
    {
        // Each flag is cleared after use, so one tick in the inspector triggers one transform.
        if(truck)
        {
            StartTransform( 0 );
            truck = false;
        }

        if(gun)
        {
            StartTransform( 1 );
            gun = false;
        }

        if(drill)
        {
            StartTransform( 2 );
            drill = false;
        }

        if(heli)
        {
            StartTransform( 3 );
            heli = false;
        }

        if (Input.GetKeyDown( KeyCode.Alpha1 ))
        {
            StartTransform( 0 );
        }
        if (Input.GetKeyDown( KeyCode.Alpha2 ))
        {
            StartTransform( 1 );
        }
        if (Input.GetKeyDown( KeyCode.Alpha3 ))
        {
            StartTransform( 2 );
        }
        if (Input.GetKeyDown( KeyCode.Alpha4 ))
        {
            StartTransform( 3 );
        }
    }
}
