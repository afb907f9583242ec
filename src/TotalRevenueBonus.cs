/*
 * Counts a dollar total on its own Text up toward _earnedRewards while _startCounter is set, or
 * shows it doubled on DoubleText when doubleReward is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalRevenueBonus : MonoBehaviour 
{
	public bool _startCounter;
	public float _rewards;
	public float _earnedRewards;
	public Text _thistext;
	public bool doubleReward;
	public Text DoubleText;
	public bool _dbgTest;

	void Start () 
	{
		_thistext=gameObject.GetComponent<Text>();
		Debug.Log("$");
	}

	void Update () 
	{
		if (_dbgTest) 
		{
			_dbgTest=false;
			_rewards=_earnedRewards;
			_thistext.text=_rewards.ToString("f0");
		}

		if(_startCounter==true)	
		{	
			if(_rewards<_earnedRewards)	
			{
				// Adds about 9000 per second; an overshoot is clamped to _earnedRewards on the
				// next frame, which also stops counting.
				_rewards+=(int)(9000*Time.deltaTime);
			}
			else if(_rewards>=_earnedRewards)	
			{
				_rewards=_earnedRewards;
				_startCounter=false;
			}
		}
			
		_thistext.text ="$"+_rewards.ToString("f0");

		if (doubleReward) 
		{
			_thistext.text =string.Empty;
			DoubleText.text ="$"+_rewards.ToString("f0")+" X 2";
		}
			
	}
}
