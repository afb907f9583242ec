/*
 * Displays a goods-damage charge as a negative dollar amount in the Text on this object, refreshed
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodDamageCharges : MonoBehaviour
{
    public bool _startCounter;
    public float _rewards;
    public float _earnedRewards;
    public Text _thistext;
    public bool _dbgTest;
    // Start is called before the first frame update
    void Start()
    {
        _thistext = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_dbgTest == true)
        {
            _dbgTest = false;
            _rewards = _earnedRewards;
            _thistext.text = _rewards.ToString();


        }
        // Either branch sets _rewards to _earnedRewards at once; _startCounter is cleared on the
        // next frame, once the two values are equal.
        if (_startCounter == true)
        {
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
        // For example, _rewards of 250 displays as "- $250".
        _thistext.text = "- $" + _rewards.ToString();

    }
}
