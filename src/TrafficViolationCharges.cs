/*
 * Shows _earnedRewards as a dollar amount on its own Text after _startCounter is set, and stops
 * the counter a frame later.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrafficViolationCharges : MonoBehaviour 
{
	public bool _startCounter;
	public float _rewards;
	public float _earnedRewards;
	public Text _thistext;
	public bool _dbgTest;

	void Start () 
	{
		_thistext=gameObject.GetComponent<Text>();
	}

	void Update () 
	{
		if (_dbgTest) 
		{
			_dbgTest=false;
			_rewards=_earnedRewards;
			_thistext.text=_rewards.ToString();
		}

		if(_startCounter==true)	
		{	
			if(_rewards<_earnedRewards)	
			{
				_rewards=_earnedRewards;
			}
			else if(_rewards>=_earnedRewards)	
			{
				_rewards=_earnedRewards;
				_startCounter=false;
			}
		}

		// Unformatted ToString keeps fractions, so 12.5 shows as "$12.5".
		_thistext.text ="$"+_rewards.ToString();
	}
}
