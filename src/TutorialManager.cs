/*
 * Places arrow prefabs over the acceleration, fire or up buttons by parenting them to the button's
 * parent at the button's local position. The acceleration arrow also listens for on-screen input.
 * If no up press removes it within two seconds, the level pauses for the run tutorial. An up press
 * destroys the arrow and resumes the level.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour 
{
    GameObject arrowAcc;
    GameObject arrowFire;
    GameObject arrowUp;

    public bool HasArrowAcc
    {
        get { return arrowAcc != null; }
    }

    public bool HasArrowFire
    {
        get { return arrowFire != null; }
    }

	public void ShowAccelerationArrow(Transform accButton)
    {
        arrowAcc = Instantiate(Resources.Load("Arrow/ArrowHolder")) as GameObject;
        arrowAcc.transform.SetParent(accButton.parent);
        arrowAcc.transform.localPosition = accButton.localPosition;
        Singleton<LevelController>.Instance.GetPlayerInputController().onScreenControllPressed += DestroyAccArrow;
        Invoke("StopGameTutoriaManagerAcceleration", 2);
    }

    void StopGameTutoriaManagerAcceleration()
    {
        // Acts only if the arrow still exists, so an up press within two seconds cancels the
        // pause.
        if(HasArrowAcc)
        {
            Singleton<LevelController>.Instance.WhatTutorialType = TutorialType.tutorial_run;
            Singleton<LevelController>.Instance.InGameTutorial();
        }
    }

    void StopGameTutoriaManagerFire()
    {
    }

    void DestroyAccArrow(Keys key)
    {
        if (key == Keys.up)
        {
            if (arrowAcc)
            {
                Destroy(arrowAcc);
                arrowAcc = null;
                Singleton<LevelController>.Instance.GoOnGameExitTutorial();
            }
            // Unsubscribes on the first up press even when the arrow is already gone; other keys
            // keep the listener.
            Singleton<LevelController>.Instance.GetPlayerInputController().onScreenControllPressed -= DestroyAccArrow;
        }
    }

    public void DestroyFireArrow()
    {
        if (arrowFire)
        {
            Destroy(arrowFire);
            arrowFire = null;
        }
    }

    /// <summary>
    /// Shown and removed only by outside calls; unlike the acceleration arrow, it sets up no
    /// listener or timer.
    /// </summary>
    public void ShowFireArrow(Transform fireButton)
     {
        arrowFire = Instantiate( Resources.Load( "Arrow/ArrowHolder" ) ) as GameObject;
        arrowFire.transform.SetParent( fireButton.parent );
        arrowFire.transform.localPosition = fireButton.localPosition;
    }

    public void ShowArrawUp(Transform upButton)
    {
        arrowUp = Instantiate(Resources.Load("Arrow/ArrowHolder")) as GameObject;
        arrowUp.transform.SetParent(upButton.parent);
        arrowUp.transform.localPosition = upButton.localPosition;
    }

    public void DestoryArrawUp()
    {
        if (arrowUp)
        {
            Destroy(arrowUp);
            arrowUp = null;
        }
    }
}
