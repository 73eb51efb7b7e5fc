/*
 * Gun firing controller built on a static heat value, coolDown, that runs from 0 to 100. Update
 * calls ShootBigGun while shooting and coolDown is above 0, or while not shooting and coolDown is
 * above 20. On its first call with fire set, ShootBigGun moves from the paused state to the start
 * state. While isLoop is set, it spawns a copy of the bullet template every fireRate seconds.
 */
using UnityEngine;

public class GunManager : MonoBehaviour
{
	bool fire;
	bool isPause;
	bool isStart;
	bool isEnd;
	bool isLoop;
	bool isShooting;
	
	float fireRate;
	float currentTime;
	float currentTime1;
	float currentTime2;
	float coolDownSpeed=35.0f;

	/// <summary>
	/// Static so that other scripts can read the heat. Start resets it to 100 every time a
	/// GunManager starts.
	/// </summary>
	public static float coolDown=100.0f;

	public GameObject mainBullet;
	public GameObject muzzleFlash;
	

	// Use this for initialization
	void Start () {
		coolDown = 100;
		isPause = true;
		fireRate = 0.1f;
		// With fireRate 0.1, this timer starts at 0.05, so the two timers in ShootSmallGun wrap
		// half a period apart.
		currentTime2 = fireRate/2;
		muzzleFlash.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

		if(isShooting == true)
		{
			if(coolDown > 0.0f)
			{
				ShootBigGun();
			}
			else
			{

			}

		}
		else if(coolDown >20.0f)
		{
			ShootBigGun();
		}
		else
		{
			
		}
	}

	void ShootSmallGun()
	{
		if(fire == true)
		{
			isShooting = true;
			// Heat drains at 35 per second while firing and refills at 17.5 per second otherwise,
			// capped at 100. Refilling from 0 to 20 takes about 1.14 s.
			coolDown -= Time.deltaTime*coolDownSpeed;
			currentTime1 += Time.deltaTime;
			if( currentTime1 > fireRate){
					currentTime1 = 0;
			}
			currentTime2 += Time.deltaTime;
			if( currentTime2 > fireRate){
				currentTime2 = 0;
			}
		}
		else
		{
			coolDown +=Time.deltaTime*coolDownSpeed/2;
			if(coolDown >100)
			{
				coolDown = 100;
			}
			isShooting = false;
		}
	}

	void ShootBigGun()
	{
		if(fire == true)
		{

			if(isPause == false && isStart == false && isLoop == false)
			{

			}
			if(isPause == true){
				Debug.Log("Start animation");
				// Setting the timer to fireRate means the first loop tick passes the threshold and
				// fires at once.
				currentTime = fireRate;
				isPause = false;
				isStart = true;
			}
			if(isStart == true ){ 

			}
			if(isLoop == true){
				currentTime +=Time.deltaTime;
				if(currentTime >fireRate){
					InstantiateBullet();
					currentTime = 0;
				}
			}
		}else{
			if(isLoop == false && isStart == true){
				
			}
		}
		
	}

	void InstantiateBullet(){
		GameObject newBullet = Instantiate(mainBullet) as GameObject;
		newBullet.transform.position = mainBullet.transform.position;
		// The integer Random.Range(-3,-1) yields -3 or -2, so each bullet is tilted 2 or 3 degrees
		// on x from the template.
		newBullet.transform.eulerAngles= new Vector3(mainBullet.transform.eulerAngles.x + Random.Range(-3,-1) , mainBullet.transform.eulerAngles.y, mainBullet.transform.eulerAngles.z);
		newBullet.GetComponent<Bullet>().enabled = true;
		muzzleFlash.SetActive(true);
		// The muzzle flash stays visible for 0.05 s before DisableFlash hides it.
		Invoke("DisableFlash",0.05f);	
	}

	void DisableFlash(){
		muzzleFlash.SetActive(false);
	}
		

}
