using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class NewDropPoint : MonoBehaviour
{
		public static NewDropPoint instance;
		public NewUIManager _uimng;
		public NewGameManager _gmngInst;
		public TImerScript _tmInst;
		public TotalTImeBonus _toytymBonus;
		public DistanceBonus _dstb;
		public JobMoneyBonus _jbInst;
		public TotalRevenueBonus _toRb;
		public GoodDamageCharges _gdch;
		public TrafficViolationCharges _traffcVic;
		public TotalRevenueBonus _totalrvnInst;
		public ExperiencePts _experInts;

		public Text _levelText;
		public Text _exPointsTextRty;
		public Text _timetakentextminutes;
		public Text _distancetakentext;
		public int _xpthisMission;
		private float timeBonus;
		private float trafficPenalty, goodsDamagePenalty, jobMoneyBonus, distanceBonus;
		private string timeTakenString;
		private float timeTakenSeconds;

		void Awake()
		{
				instance = this;
		}

		public void JobDoneTrigger()//工作完成时的触发器自动执行
		{
				PlayManager.instance.DoubleClaim.interactable = true;//再送一次的按钮开启
				PlayManager.instance.MissionUiTrigger();//开启任务结束面板，其他面板关闭
				PlayManager.instance.Mission[PlayManager.instance.MissionNum].SetActive(false);//把正在任务中的任务关闭
				TImerScript.instance.levelComplete = true;//计时器停止运转
				timeBonus = _uimng.CalculateTimeBonus();//获取时间奖励
				trafficPenalty = _uimng.trafficViolationPenalty();//获取交通违规罚款
				goodsDamagePenalty = _uimng.GoodsDamageCharges();//获取货物损害罚金
				jobMoneyBonus = _uimng.JobMoneyBonus();//获取工作的钱
				distanceBonus = _uimng.TDistanceBonus();//获取路程奖励
				_tmInst.startCounter = false;

				float time = _tmInst._thetimetaken;
				if (time >= 60) {
						time = (int)(time / 60.0f);
						_timetakentextminutes.text = time.ToString ("f0") + " 分";
				} else {
						_timetakentextminutes.text = time.ToString ("f0") + " 秒";
				}
				_timetakentextminutes.text = _tmInst._thetimetaken.ToString ("f0") + " 分";
				_distancetakentext.text = "90 km";
				StartCoroutine(levelFinishRoutine());

				timeTakenSeconds = TImerScript.instance._thetimetaken;//花费的时间
				TImerScript.instance.ConvertSecondsToMinutes (timeTakenSeconds);//转换成分钟

				Text[] child = PlayManager.instance.CompletePanel.GetComponentsInChildren<Text>();
				child[0].text = "完成任务";
				child[1].text = "花费时间";
				child[3].text = "驾驶距离";
				child[5].text = "赚取";
				child[7].text = "距离奖励";
				child[9].text = "时间奖励";
				child[11].text = "货物损耗";
				child[13].text = "违章罚款";
				child[15].text = "总收入";
				child[17].text = "";
				child[18].text = "主界面";
				child[19].text = "下一关";

				#if UNITY_ANDROID
				new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity").CallStatic("ShowPageAd","show_success");
				#endif

		}

		//-----Script containing Reward Finish Coroutine and Co-rotines Calling script----

		public IEnumerator levelFinishRoutine()
		{
				UnlockNextMission();//解锁下一个任务
				_uimng.DisableStartButtons();//开局按钮禁用
				yield return new WaitForSeconds (0.25f);
				_uimng.LevelCompletePannelEnable();//开启任务结束面板，其他面板关闭

				timeBonus = _uimng.CalculateTimeBonus();//获取时间奖励
				trafficPenalty = _uimng.trafficViolationPenalty();//获取交通违规罚款
				goodsDamagePenalty = _uimng.GoodsDamageCharges();//获取货物损害罚金
				jobMoneyBonus = _uimng.JobMoneyBonus();//获取工作的钱
				distanceBonus = _uimng.TDistanceBonus();//获取路程奖励
				EarnedXpPoints();//获取经验值
				XpPointsAndLevelUp();//根据经验值升级
				_exPointsTextRty.text = PlayerPrefs.GetInt ("xpPoints").ToString();//总经验值显示
				_levelText.text ="Level "+ PlayerPrefs.GetInt ("curLvl").ToString();//等级显示
				yield return new WaitForSeconds(0.05f);

				_toytymBonus._earnedRewards = timeBonus;//时间奖励显示并数数
				_toytymBonus._startCounter = true;
				yield return new WaitForSeconds (0.32f);

				_dstb._earnedRewards = distanceBonus;//路程奖励显示并数数
				_dstb._startCounter = true;
				yield return new WaitForSeconds (0.32f);

				_experInts._earnedRewards = _xpthisMission;//经验值显示并数数
				_experInts._startCounter = true;
				yield return new WaitForSeconds (1.15f);

				_jbInst._earnedRewards = jobMoneyBonus;//工作的钱显示并数数
				_jbInst._startCounter = true;
				yield return new WaitForSeconds (0.32f);

				PlayManager.instance.GetDamageFine();
				_gdch._earnedRewards = PlayManager.instance.GoodsDamage;//货物损害罚金显示
				_gdch._startCounter = true;
				yield return new WaitForSeconds (0.32f);

				_traffcVic._earnedRewards = trafficPenalty;//交通违规罚款显示并数数
				_traffcVic._startCounter = true;

				yield return new WaitForSeconds (0.15f);
				float totRew = _toytymBonus._earnedRewards + _dstb._earnedRewards + _jbInst._earnedRewards;
				totRew = totRew - PlayManager.instance.GoodsDamage - _traffcVic._earnedRewards;
				_totalrvnInst._earnedRewards = totRew;//总收入显示并数数
				_totalrvnInst._startCounter = true;

				PlayManager.instance.Gold = PlayerPrefs.GetInt ("MyMoney");
				PlayManager.instance.Gold = PlayManager.instance.Gold + int.Parse (_totalrvnInst._earnedRewards.ToString ("f0"));
				if (PlayerPrefs.GetInt ("twoex") == 1) {
						PlayManager.instance.Gold = PlayManager.instance.Gold + int.Parse (_totalrvnInst._earnedRewards.ToString ("f0"));
				}
				PlayerPrefs.SetInt ("MyMoney", PlayManager.instance.Gold);//总收入累计进存储器
				_timetakentextminutes.text =TImerScript.instance.timerText.text;//转换成分钟显示


				yield return new WaitForSeconds(0.15f);
				if (PlayerPrefs.GetInt ("twoex") == 2) {
						PlayManager.instance.TotalRev._rewards = PlayManager.instance.TotalRev._rewards * 2f;
						PlayManager.instance.JobBonus.doubleReward = true;
						PlayManager.instance.TimeBonus.doubleReward = true;
						PlayManager.instance.DistBonus.doubleReward = true;
						PlayManager.instance.Gold = PlayManager.instance.Gold + int.Parse (PlayManager.instance.TotalRev._earnedRewards.ToString ("f0"));
						PlayerPrefs.SetInt ("MyMoney", PlayManager.instance.Gold);
						PlayManager.instance.DoubleClaim.interactable = false;
				}
		}

		public void EarnedXpPoints()
		{
				float _xpPoints = _gmngInst._gmMissionsLevels[_gmngInst._currentCityNo]._missions[_gmngInst._currMissionIndex]._expPoints;
				float reducedPoints = ReducedXpPoints(_xpPoints);
				float finalPoints =  _xpPoints- reducedPoints;
				_xpthisMission = (int)finalPoints;
				int _expFinal = PlayerPrefs.GetInt("xpPoints") + _xpthisMission;//总经验值
				PlayerPrefs.SetInt("xpPoints", _expFinal);//保存
		}
		public float ReducedXpPoints(float _earnedXP)
		{
			return _earnedXP * PlayManager.instance.xp;
		}

		public void UnlockNextMission()
		{
			if (_gmngInst._currMissionIndex < 4) {
				int _key = _gmngInst._gmMissionsLevels [_gmngInst._currentCityNo]._missions [_gmngInst._currMissionIndex + 1]._keyIndex;
				PlayerPrefs.SetInt (_key.ToString (), 1);
			}
		}


		public void XpPointsAndLevelUp()
		{
				if (PlayerPrefs.GetInt ("xpPoints") >= 100 && PlayerPrefs.GetInt ("xpPoints") < 300) {
						PlayerPrefs.SetInt ("curLvl", 1);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 300 && PlayerPrefs.GetInt ("xpPoints") < 700) {
						PlayerPrefs.SetInt ("curLvl", 2);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 700 && PlayerPrefs.GetInt ("xpPoints") < 1200) {
						PlayerPrefs.SetInt ("curLvl", 3);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 1200 && PlayerPrefs.GetInt ("xpPoints") < 1800) {
						PlayerPrefs.SetInt ("curLvl", 4);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 1800 && PlayerPrefs.GetInt ("xpPoints") < 2500) {
						PlayerPrefs.SetInt ("curLvl", 5);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 2500 && PlayerPrefs.GetInt ("xpPoints") < 3300) {
						PlayerPrefs.SetInt ("curLvl", 6);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 3300 && PlayerPrefs.GetInt ("xpPoints") < 4200) {
						PlayerPrefs.SetInt ("curLvl", 7);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 4200 && PlayerPrefs.GetInt ("xpPoints") < 5200) {
						PlayerPrefs.SetInt ("curLvl", 8);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 5200 && PlayerPrefs.GetInt ("xpPoints") < 6300) {
						PlayerPrefs.SetInt ("curLvl", 9);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 6300 && PlayerPrefs.GetInt ("xpPoints") < 7500) {
						PlayerPrefs.SetInt ("curLvl", 10);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 7500 && PlayerPrefs.GetInt ("xpPoints") < 8800) {
						PlayerPrefs.SetInt ("curLvl", 11);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 8800 && PlayerPrefs.GetInt ("xpPoints") < 10200) {
						PlayerPrefs.SetInt ("curLvl", 12);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 10200 && PlayerPrefs.GetInt ("xpPoints") < 11700) {
						PlayerPrefs.SetInt ("curLvl", 13);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 11700 && PlayerPrefs.GetInt ("xpPoints") < 13300) {
						PlayerPrefs.SetInt ("curLvl", 14);
				} else if (PlayerPrefs.GetInt ("xpPoints") >= 13300 && PlayerPrefs.GetInt ("xpPoints") < 15000) {
						PlayerPrefs.SetInt ("curLvl", 15);
				}
		}

}
