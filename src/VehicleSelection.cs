/*
 * Runs a vehicle showroom: one vehicle from the Vehicle array is shown and spun at a time,
 * purchases are stored as PlayerPrefs flags and paid from the saved money, and choosing a vehicle
 * saves its index and loads a scene based on the mission picked earlier through Mission2Play.
 * Update rereads VehicleNumber and CarBought every frame, so the navigation, buy and select
 * buttons follow whatever the other methods changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {

	public GameObject[]Vehicle;
	int VehicleNumber;
	public Button NextBtn;
	public Button PrevBtn;
	public Button BuyBtn;
	public Button SelectBtn;
	public GameObject SuvPop;
	public GameObject NotEnoughMoney;
	public GameObject LoadImage;
	float Speed=10;
	public Text MoneyTxt;
	int Money;
	/// <summary>
	/// Holds one flag per vehicle index, 1 for owned and 0 for not owned. Index 0 defaults to owned
	/// when no value is stored.
	/// </summary>
	int[] CarBought=new int[7];
	
	void Start () 
	{
		CarBought[0]=PlayerPrefs.GetInt("IsVanBought?",1);
		CarBought[1]=PlayerPrefs.GetInt("IsSuvBought?",0);
		CarBought[2]=PlayerPrefs.GetInt("IsPassiedBought?",0);
		CarBought[3]=PlayerPrefs.GetInt("IsSedanBought?",0);
		CarBought[4]=PlayerPrefs.GetInt("IsBusBought?",0);
		CarBought[5]=PlayerPrefs.GetInt("IsSofieBought?",0);
		CarBought[6]=PlayerPrefs.GetInt("IsLolvoBought?",0);
		Money=PlayerPrefs.GetInt(GameManager.MoneyCounterKey,0);
		MoneyTxt.text="$"+Money;

		
	}

	void Update () 
	{
		MoneyTxt.text="$"+Money;
		// Turns the shown vehicle around the vertical axis at Speed degrees per second, which is
		// 10, scaled by deltaTime so the rate does not depend on frame rate.
		Vehicle[VehicleNumber].transform.Rotate(Vector3.up* (Speed * Time.deltaTime));
		if(VehicleNumber==0)
		{
			PrevBtn.interactable=false;
		}
		if(VehicleNumber==Vehicle.Length-1)
		{
			NextBtn.interactable=false;
		}
		// Both buttons are re-enabled only away from the two ends. At an end, only one button is
		// disabled, and the other keeps its earlier state.
		if(VehicleNumber!=0&&VehicleNumber!=Vehicle.Length-1)
		{
			PrevBtn.interactable=true;
			NextBtn.interactable=true;
		}
		

		if(CarBought[VehicleNumber]==0)
		{
			BuyBtn.gameObject.SetActive(true);
			SelectBtn.gameObject.SetActive(false);
		}
		else
		{
			BuyBtn.gameObject.SetActive(false);
			SelectBtn.gameObject.SetActive(true);
		}

	}
	public void NextVehicle()
	{
		if(VehicleNumber!=Vehicle.Length-1)
		{
			VehicleNumber=VehicleNumber+1;
			// The new vehicle is shown and the one it replaces is hidden, so the visible model
			// follows VehicleNumber.
			Vehicle[VehicleNumber].gameObject.SetActive(true);
			Vehicle[VehicleNumber-1].gameObject.SetActive(false);
		}
		

	}
	public void PreviousVehicle()
	{
		if(VehicleNumber!=0)
		{
			VehicleNumber=VehicleNumber-1;
			Vehicle[VehicleNumber].gameObject.SetActive(true);
			Vehicle[VehicleNumber+1].gameObject.SetActive(false);
		}
	}
	public void BuyVehicle()
	{
		// Prices by index are 1 = 2000, 2 = 20000, 3 = 25000, 4 = 30000, 5 = 35000 and 6 = 50000;
		// index 0 has no branch, so nothing happens. For example, 26000 money at index 3 leaves
		// 1000, saves it and marks the vehicle owned, while 24000 shows the not-enough-money popup
		// instead.
		if(VehicleNumber==1)
		{
			if(Money>=2000)
			{
				Money=Money-2000;
				PlayerPrefs.SetInt(GameManager.MoneyCounterKey,Money);
				
				PlayerPrefs.SetInt("IsSuvBought?",1);
				CarBought[VehicleNumber]=1;
			
			}
			else
			{
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(VehicleNumber==2)
		{
			if(Money>=20000)
			{
				Money=Money-20000;
				PlayerPrefs.SetInt(GameManager.MoneyCounterKey,Money);
				
				PlayerPrefs.SetInt("IsPassiedBought?",1);
				CarBought[VehicleNumber]=1;
			
			}
			else
			{
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(VehicleNumber==3)
		{
			if(Money>=25000)
			{
				Money=Money-25000;
				PlayerPrefs.SetInt(GameManager.MoneyCounterKey,Money);
				
				PlayerPrefs.SetInt("IsSedanBought?",1);
				CarBought[VehicleNumber]=1;
			
			}
			else
			{
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}if(VehicleNumber==4)
		{
			if(Money>=30000)
			{
				Money=Money-30000;
				PlayerPrefs.SetInt(GameManager.MoneyCounterKey,Money);
				
				PlayerPrefs.SetInt("IsBusBought?",1);
				CarBought[VehicleNumber]=1;
			
			}
			else
			{
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(VehicleNumber==5)
		{
			if(Money>=35000)
			{
				Money=Money-35000;
				PlayerPrefs.SetInt(GameManager.MoneyCounterKey,Money);
				
				PlayerPrefs.SetInt("IsSofieBought?",1);
				CarBought[VehicleNumber]=1;
			
			}
			else
			{
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(VehicleNumber==6)
		{
			if(Money>=50000)
			{
				Money=Money-50000;
				PlayerPrefs.SetInt(GameManager.MoneyCounterKey,Money);
				
				PlayerPrefs.SetInt("IsLolvoBought?",1);
				CarBought[VehicleNumber]=1;
			
			}
			else
			{
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
	
	}
	public void SelectedVehicle()
	{
		PlayerPrefs.SetInt("SelectedCar",VehicleNumber);
		Debug.Log("wa"+VehicleNumber);
		// Town missions go to scene 3. Forest missions 1, 2 and 5 go to scene 4 only with vehicle
		// index 1 and otherwise show SuvPop. Forest missions 3 and 4 go to scene 4 with any
		// vehicle.
		if(Mission2Play.TownMissions)
		{
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(3);
		}
		else
		{	if(Mission2Play.MissionNoToPlay==1||Mission2Play.MissionNoToPlay==2||Mission2Play.MissionNoToPlay==5)
				{
					if(VehicleNumber!=1)
					{
						SuvPop.gameObject.SetActive(true);
					}
					else
					{
						LoadImage.gameObject.SetActive(true);
						Application.LoadLevel(4);
					}
				}
				else
				{
					LoadImage.gameObject.SetActive(true);
					Application.LoadLevel(4);
				}

		}
	}
}
