/*
 * Shows _earnedRewards with a dollar sign on its own Text once _startCounter is set, and appends "
 * X 2" when doubleReward is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalTImeBonus : MonoBehaviour {


    public bool _startCounter;
    public float _rewards;
    public float _earnedRewards;
    public Text _thistext;
	public bool doubleReward;
    public bool _dbgTest;


    void Start()
    {
        _thistext = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        // One-shot jump to the earned value; later in this frame the text is overwritten with the
        // dollar form.
        if (_dbgTest)
        {
            _dbgTest = false;
            _rewards = _earnedRewards;
            _thistext.text = _rewards.ToString("f0");
        }

        if (_startCounter == true)
        {
            // There is no stepping: the first frame copies the value, and the next frame's equal
            // branch clears _startCounter.
            if (_rewards < _earnedRewards)
            {
                  _rewards = _earnedRewards;
            }
            else if (_rewards >= _earnedRewards)
            {
                _rewards = _earnedRewards;
                _startCounter = false;
            }
        }

        _thistext.text = "$" + _rewards.ToString("f0");

		if (doubleReward) 
		{
			_thistext.text ="$"+_rewards.ToString("f0")+" X 2";
		}
    }
}
