/*
 * Pools and animates the game's short-lived visuals: floating damage and reward text, coin,
 * diamond, experience and special-point pieces that fly to their counters, hit and celebration
 * particle systems, speech bubbles, bullets, shells and named talent effects. Each kind has a
 * prefab template, a parent Transform and a List used as a pool. The private Create helpers hand
 * out the first inactive pooled object or instantiate and register a new one. The public methods
 * place that object, animate it with LeanTween and deactivate it in a completion callback, which
 * is what returns it to the pool. Reward methods can add the real amount to GameData at once,
 * while the on-screen counters rise only as each piece lands.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class VisualEffectManager: MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it is null until this component has awoken; if several instances awake, the
	/// last one wins.
	/// </summary>
	public static VisualEffectManager instance;
	/// <summary>
	/// Assigned in the inspector; nothing in this class reads it.
	/// </summary>
	public Transform centerPoint;
	/// <summary>
	/// Parent for pooled reward boxes when no layer is given; CreateBox() reparents reused boxes
	/// back here.
	/// </summary>
	public Transform boxGroup;
	/// <summary>
	/// Default parent for pooled floating texts; CreateText reparents every reused text here before
	/// callers move it elsewhere.
	/// </summary>
	public Transform textGroup;
	public Transform hitGroup;
	public Transform msgDialogGroup;
	public Transform imageGroup;
	public Transform bulletGroup;
	/// <summary>
	/// Parent for talent effects instantiated from Resources by CreateTalentEffect.
	/// </summary>
	public Transform talentEffectGroup;
	public Transform bulletShallGroup;
	/// <summary>
	/// Prefab templates: each pool clones the matching field when it has no inactive object left.
	/// </summary>
	public TextEffectBoxData box;
	public BaseBoxData text;
	public ParticleSystem hit;
	public BaseBoxData msgDialog;
	public Image image;
	/// <summary>
	/// Compared by exact equality in AttackEffectText to choose the 38-point font, so callers must
	/// pass this very color.
	/// </summary>
	public Color talentAttackTextColor;
	public Color critAttackTextColor;
	public ParticleSystem smallSuccess;
	public ParticleSystem bigSuccess;
	public ParticleSystem paperFirework;
	public ParticleSystem bossChangeStage;
	public BulletShellData bulletShell;
	public ParticleSystem psWinFirework;
	public Text  psWinText;
	public ParticleSystem psLevelUp;
	public Text psLevelUpText;
	/// <summary>
	/// Pools: an entry whose GameObject is inactive counts as free, so every effect must deactivate
	/// its object when done, and a caller must activate a handed-out object before asking for
	/// another, or it gets the same one back.
	/// </summary>
	public List<TextEffectBoxData> boxes = new List<TextEffectBoxData>();
	public List<BaseBoxData> texts = new List<BaseBoxData>();
	public List<ParticleSystem> hitParticles = new List<ParticleSystem>();
	public List<BaseBoxData> msgDialogs = new List<BaseBoxData>();
	public List<Image> images = new List<Image>();
	public List<BulletBoxData> baseBullets = new List<BulletBoxData>();
	public List<BulletBoxData> bullets = new List<BulletBoxData>();
	/// <summary>
	/// Pool keyed by GameObject name; entries destroyed elsewhere are pruned on the next
	/// CreateTalentEffect call.
	/// </summary>
	public List<GameObject> talentEffectDatabase = new List<GameObject>();
	public List<BulletShellData> bulletShells = new List<BulletShellData>();
	/// <summary>
	/// Member names are turned into strings by MsgDialog to look up a sprite, so renaming a member
	/// changes which sprite is requested.
	/// </summary>
	public enum Dialog {Founded, Reloading, MsgBox}

	void Awake ()
	{
		instance = this;
	}

	public void EnablePaperFirework()
	{
		paperFirework.gameObject.SetActive(true);
	}

	public void DisablePaperFirework()
	{
		paperFirework.gameObject.SetActive(false);
	}

	/// <summary>
	/// Cancelling the tweens first stops a pending hide or fade callback from firing on the text
	/// after it has been cleared and handed out again.
	/// </summary>
	public void ClearAttackText ()
	{
		for(int i = 0; i < texts.Count; i++)
		{
			LeanTween.cancel(texts[i].gameObject);
			texts[i].baseText.text = string.Empty;
			texts[i].transform.localScale = Vector3.one;
			texts[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only the three listed types map to a particle system; any other value leaves _ps null and
	/// the call does nothing.
	/// </summary>
	public void PSVisualEffect (UIParticleSystemType in_type, Vector3 in_position)
	{
		ParticleSystem _ps = null;
		switch(in_type)
		{
			case UIParticleSystemType.SmallSuccess:
				_ps = smallSuccess;
				break;
			case UIParticleSystemType.BigSuccess:
				_ps = bigSuccess;
				break;
			case UIParticleSystemType.BossChangeStage:
				_ps = bossChangeStage;
				break;
		}
		if(_ps != null)
		{
			_ps.transform.position = in_position;
			// Switching off and on again, after cancelling the object's tweens, means a repeat
			// call starts the effect fresh and an older hide callback cannot cut the new run
			// short.
			_ps.gameObject.SetActive(false);
			LeanTween.cancel(_ps.gameObject);
			_ps.gameObject.SetActive(true);
			// A zero-length move to the current position acts as a one-second timer whose
			// completion hides the effect.
			LeanTween.move(_ps.gameObject, _ps.transform.position, 0).setDelay(1).setOnComplete(()=>
			{
				_ps.gameObject.SetActive(false);
			});
		}
	}

	/// <summary>
	/// Same as the overload above except that the hide delay is in_time seconds instead of one.
	/// </summary>
	public void PSVisualEffect (UIParticleSystemType in_type, Vector3 in_position, float in_time)
	{
		ParticleSystem _ps = null;
		switch(in_type)
		{
			case UIParticleSystemType.SmallSuccess:
				_ps = smallSuccess;
				break;
			case UIParticleSystemType.BigSuccess:
				_ps = bigSuccess;
				break;
			case UIParticleSystemType.BossChangeStage:
				_ps = bossChangeStage;
				break;
		}
		if(_ps != null)
		{
			_ps.transform.position = in_position;
			_ps.gameObject.SetActive(false);
			LeanTween.cancel(_ps.gameObject);
			_ps.gameObject.SetActive(true);
			LeanTween.move(_ps.gameObject, _ps.transform.position, 0).setDelay(in_time).setOnComplete(()=>
			{
				_ps.gameObject.SetActive(false);
			});
		}
	}

	/// <summary>
	/// Replays the level-up particles with a text that punches, then fades; the timings add up so
	/// the fade ends as the timer hides both: 1 s punch plus 0.2 s fade equals the 1.2 s delay.
	/// </summary>
	public void LevelUpPSEffect ()
	{
		psLevelUpText.gameObject.SetActive(false);
		psLevelUp.gameObject.SetActive(false);
		LeanTween.cancel(psLevelUp.gameObject);
		LeanTween.cancel(psLevelUpText.gameObject);
		psLevelUpText.gameObject.SetActive(true);
		psLevelUp.gameObject.SetActive(true);
		// Restores full opacity and scale because the previous run faded the text to alpha 0.
		psLevelUpText.color = new Color(1,1,1,1);
		psLevelUpText.transform.localScale = Vector3.one;
		LeanTween.scale(psLevelUpText.gameObject, Vector3.one * 0.3f, 1).setEase(LeanTweenType.punch).setOnComplete(()=>
		{
			LeanTween.value(psLevelUpText.gameObject, new Color(1,1,1,1), new Color(1,1,1,0), 0.2f).setOnUpdate((Color in_color)=>
			{
				psLevelUpText.color = in_color;
			});
		});
		LeanTween.move(psLevelUp.gameObject, psLevelUp.transform.position, 0).setDelay(1.2f).setOnComplete(()=>
		{
			psLevelUp.gameObject.SetActive(false);
			psLevelUpText.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Same sequence as LevelUpPSEffect with shorter timings: 0.8 s punch plus 0.2 s fade matches
	/// the 1 s hide delay.
	/// </summary>
	public void WinPSEffect ()
	{
		psWinText.gameObject.SetActive(false);
		psWinFirework.gameObject.SetActive(false);
		LeanTween.cancel(psWinFirework.gameObject);
		LeanTween.cancel(psWinText.gameObject);
		psWinText.gameObject.SetActive(true);
		psWinFirework.gameObject.SetActive(true);
		psWinText.color = new Color(1,1,1,1);
		psWinText.transform.localScale = Vector3.one;
		LeanTween.scale(psWinText.gameObject, Vector3.one * 0.3f, 0.8f).setEase(LeanTweenType.punch).setOnComplete(()=>
		{
			LeanTween.value(psWinText.gameObject, new Color(1,1,1,1), new Color(1,1,1,0), 0.2f).setOnUpdate((Color in_color)=>
			{
				psWinText.color = in_color;
			});
		});
		LeanTween.move(psWinFirework.gameObject, psWinFirework.transform.position, 0).setDelay(1).setOnComplete(()=>
		{
			psWinFirework.gameObject.SetActive(false);
			psWinText.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Returns an inactive effect whose name equals in_name, or loads
	/// "Prefabs/Effect/Talent/&lt;in_name&gt;" from Resources and instantiates it. The object is
	/// not activated here, so the caller must activate it before the next request with the same
	/// name or it is handed out twice.
	/// </summary>
	public GameObject CreateTalentEffect (ObscuredString in_name)
	{
		// Walks backwards so RemoveAt does not shift entries still to be checked; destroyed Unity
		// objects compare equal to null and are dropped here.
		for(int i = talentEffectDatabase.Count - 1; i > -1; i--)
			if(talentEffectDatabase[i] == null)
				talentEffectDatabase.RemoveAt(i);
		for(int i = 0; i < talentEffectDatabase.Count; i++)
			if(talentEffectDatabase[i] != null)
				if(talentEffectDatabase[i].name == (string)in_name)
					if(!talentEffectDatabase[i].activeSelf)
					{
						return talentEffectDatabase[i];
					}
		GameObject _temp = Instantiate(Resources.Load("Prefabs/Effect/Talent/" + (string)in_name)) as GameObject;
		_temp.transform.SetParent(talentEffectGroup);
		// Instantiate names the clone with a "(Clone)" suffix; renaming it to in_name is what lets
		// the name lookup above find it again.
		_temp.name = in_name;
		talentEffectDatabase.Add(_temp);
		return _temp;
	}

	/// <summary>
	/// Shows the pooled "Dead" talent effect at in_position for 0.4 seconds.
	/// </summary>
	public void DeadEffect (Vector3 in_position)
	{
		GameObject temp = CreateTalentEffect("Dead");
		temp.SetActive(true);
		temp.transform.localScale = Vector3.one;
		temp.transform.position = in_position;
		// Cancelling first keeps an earlier run's hide callback from switching off this reused
		// object early.
		LeanTween.cancel(temp);
		// A value tween from 0 to 3 with an empty update only serves as a 0.4-second timer.
		LeanTween.value(temp, 0, 3, 0.4f).setOnUpdate((float in_float)=>
		{}).setOnComplete(()=>
		{
			temp.SetActive(false);
		});
	}

	/// <summary>
	/// Shows floating damage text only when GameData.localOnEffect is on; otherwise nothing is
	/// shown at all.
	/// </summary>
	public void AttackEffectText (Vector3 in_vector3, string in_value, Color in_color)
	{
		if((bool) GameData.localOnEffect)
		{
			BaseBoxData _text = this.AttackText(in_vector3, in_value);
			_text.transform.localScale = Vector3.one;
			_text.baseText.color = in_color;
			// Branches are checked in order: yellow marks a crit, which gets a "crit! " prefix and
			// the crit color; white or green get size 30; only then is talentAttackTextColor
			// tested, so if it equalled white the 30 branch would win.
			if(in_color == Color.yellow)
			{
				_text.baseText.fontSize = 30;
				_text.baseText.text = "crit! " + in_value;
				_text.baseText.color = critAttackTextColor;
			}
			else if(in_color == Color.white || in_color == Color.green)
				_text.baseText.fontSize = 30;
			else if(in_color == talentAttackTextColor)
				_text.baseText.fontSize = 38;
			else
				_text.baseText.fontSize = 24;
			// Moves the text to the pool's last index among its siblings so newer texts tend to
			// draw above older ones.
			_text.rect.SetSiblingIndex(texts.Count - 1);
			// Timings line up: 0.6 s punch, then a 0.3 s delay and a 0.2 s fade, end at 1.1 s,
			// just as the upward move finishes and hides the text.
			LeanTween.scale(_text.gameObject, Vector3.one * 1, 0.6f).setEase(LeanTweenType.punch).setOnComplete(()=>
			{
				LeanTween.alphaCanvas(_text.canavsGroup, 0, 0.2f).setDelay(0.3f);
			});
			LeanTween.moveY(_text.gameObject, _text.transform.position.y + 0.6f, 1.1f).setOnComplete(()=>
			{
				_text.gameObject.SetActive(false);
			});
		}
	}

	/// <summary>
	/// When in_isUpdate is set, the real balance is raised at once, while GameData.displayCoin
	/// rises only as each piece reaches the coin counter.
	/// </summary>
	public void BigCoinReward (bool in_isUpdate, Vector3 in_vector3, ObscuredLong in_value)
	{
		if(in_isUpdate)
			GameData.AddCoin(in_value);
		ObscuredLong _left = in_value;
		// The integer overload of Random.Range excludes its upper bound, so _num is always 1 here.
		int _num = Random.Range(1, 2);
		for(int i = 0; i < _num; i++)
		{
			TextEffectBoxData _box = CoinReward(in_vector3, in_value);
			// Each piece gets the floored share, and the last one also takes what remains, so the
			// pieces always sum to in_value. For example, with 10 split into 3 pieces, _left goes
			// 7, 4, 1 and the pieces are 3, 3, 4.
			ObscuredLong _addValue = (long)Mathf.FloorToInt((float)(long)in_value / _num);
			_left = _left - _addValue;
			if(i == _num - 1)
				_addValue = _addValue + _left;
			// Each iteration declares its own _box and _addValue, so every closure below animates
			// and credits its own piece.
			_box.gameObject.SetActive(true);
			_box.text.text = "0";
			_box.rect.SetSiblingIndex(boxes.Count - 1);
			// Counts the label up from 0 to the piece's value over 0.5 s, then punches it for 0.2
			// s, then flies it to the coin text for 0.5 s before crediting the display and hiding
			// it.
			LeanTween.value(_box.gameObject, 0, _addValue, 0.5f).setOnUpdate((float in_float)=>
			{
				_box.text.text = Mathf.CeilToInt(in_float).ToString();
			}).setOnComplete(()=>
				{
					LeanTween.scale(_box.gameObject, Vector3.one * 0.2f, 0.2f).setEase(LeanTweenType.punch).setOnComplete(()=>
						{
							LeanTween.move(_box.gameObject, InterfaceManager.instance.coinText.transform.position, 0.5f).setOnComplete(()=>
								{
									InterfaceManager.instance.PunchCoinText();
									GameData.displayCoin = GameData.displayCoin + _addValue;
									_box.gameObject.SetActive(false);
									SoundHandler.GetCoinSound();
								});
						});
				});
		}
	}

	/// <summary>
	/// Same as the overload above, but the pieces are parented under in_layer instead of boxGroup.
	/// </summary>
	public void BigCoinReward (bool in_isUpdate, Vector3 in_vector3, ObscuredLong in_value, Transform in_layer)
	{
		if(in_isUpdate)
			GameData.AddCoin(in_value);
		ObscuredLong _left = in_value;
		int _num = Random.Range(1, 2);
		for(int i = 0; i < _num; i++)
		{
			TextEffectBoxData _box = CoinReward(in_vector3, in_value, in_layer);
			ObscuredLong _addValue = (long)Mathf.FloorToInt((float)(long)in_value / _num);
			_left = _left - _addValue;
			if(i == _num - 1)
				_addValue = _addValue + _left;
			_box.gameObject.SetActive(true);
			_box.text.text = "0";
			_box.rect.SetSiblingIndex(boxes.Count - 1);
			LeanTween.value(_box.gameObject, 0, _addValue, 0.5f).setOnUpdate((float in_float)=>
			{
				_box.text.text = Mathf.CeilToInt(in_float).ToString();
			}).setOnComplete(()=>
				{
					LeanTween.scale(_box.gameObject, Vector3.one * 0.2f, 0.2f).setEase(LeanTweenType.punch).setOnComplete(()=>
						{
							LeanTween.move(_box.gameObject, InterfaceManager.instance.coinText.transform.position, 0.5f).setOnComplete(()=>
								{
									InterfaceManager.instance.PunchCoinText();
									GameData.displayCoin = GameData.displayCoin + _addValue;
									_box.gameObject.SetActive(false);
									SoundHandler.GetCoinSound();
								});
						});
				});
		}		
	}

	/// <summary>
	/// Uses boxGroup as the layer.
	/// </summary>
	public void BigCoinShopReward (bool in_isUpdate, Vector3 in_vector3, ObscuredLong in_value)
	{
		this.BigCoinShopReward(in_isUpdate, in_vector3, in_value, boxGroup);
	}

	/// <summary>
	/// Scatters up to eight coins that travel separately to the coin counter; only one is used when
	/// effects are turned off.
	/// </summary>
	public void BigCoinShopReward (bool in_isUpdate, Vector3 in_vector3, ObscuredLong in_value, Transform in_layer)
	{
		SoundHandler.DropCoinSound();
		if(in_isUpdate)
			GameData.AddCoin(in_value);
		ObscuredLong _left = in_value;
		int _num = 8;
		if(!(bool)GameData.localOnEffect)
			_num = 1;
		for(int i = 0; i < _num; i++)
		{
			// Copied into a variable scoped to this iteration because a C# for loop has a single i
			// shared by every closure, which would read its final value.
			ObscuredInt _index = i;
			TextEffectBoxData _box = CoinReward(in_vector3, in_value, in_layer);
			// Example: 100 over 8 pieces gives seven pieces of 12, and the last takes 12 + 4 = 16.
			ObscuredLong _addValue = (long)Mathf.FloorToInt((float)(long)in_value / _num);
			_left = _left - _addValue;
			if(i == _num - 1)
				_addValue = _addValue + _left;
			_box.gameObject.SetActive(true);
			// CoinReward with a layer wrote the full amount on the label; it is cleared so each
			// scattered coin shows no number.
			_box.text.text = string.Empty;
			_box.rect.SetSiblingIndex(boxes.Count - 1);
			// First a short random scatter of up to 0.6 units on each axis in 0.2 to 0.4 s, then
			// the travelAnimation flight to the coin text.
			LeanTween.move(_box.gameObject, new Vector2(_box.transform.position.x + Random.Range(-0.6f, 0.6f), _box.transform.position.y + Random.Range(-0.6f, 0.6f)), Random.Range(0.2f, 0.4f)).setOnComplete(()=>
			{
				// Only the first piece shows the "$amount" label, so the total appears once
				// however many pieces there are.
				if(_index == 0)
				{
					TextEffect(in_vector3, "$" + in_value.ToString(), Color.yellow, textGroup, 50f, 30);
				}
				float _time = Random.Range(0.6f, 0.9f);
				_box.travelAnimation.StartAnimation(_box.transform.position, InterfaceManager.instance.coinText.transform, _time);
				// delayedCall over the same random time as the flight works as a timer, so the
				// completion fires when the coin arrives.
				LeanTween.delayedCall(_time, DelayCall).setOnComplete(()=>
				{
					InterfaceManager.instance.PunchCoinText();
					GameData.displayCoin = GameData.displayCoin + _addValue;
					_box.travelAnimation.enabled = false;
					_box.gameObject.SetActive(false);
					SoundHandler.GetCoinSound();
				});
			});

		}	
	}

	/// <summary>
	/// Empty callback that only gives delayedCall something to call; the work happens in the
	/// chained onComplete.
	/// </summary>
	void DelayCall () {}

	/// <summary>
	/// Splits in_value over in_numberOfCoins pieces; zero or a negative count shows nothing, though
	/// the balance is still raised when in_isUpdate is set. Unlike the other coin overloads, it
	/// plays no coin sound when a piece lands.
	/// </summary>
	public void BigCoinReward (bool in_isUpdate, Vector3 in_vector3, ObscuredInt in_numberOfCoins, ObscuredLong in_value)
	{
		if(in_isUpdate)
			GameData.AddCoin(in_value);
		ObscuredLong _left = in_value;
		int _num = in_numberOfCoins;
		for(int i = 0; i < _num; i++)
		{
			TextEffectBoxData _box = CoinReward(in_vector3, in_value);
			ObscuredLong _addValue = (long)Mathf.FloorToInt((float)(long)in_value / _num);
			_left = _left - _addValue;
			if(i == _num - 1)
				_addValue = _addValue + _left;
			_box.gameObject.SetActive(true);
			_box.text.text = "0";
			_box.rect.SetSiblingIndex(boxes.Count - 1);
			LeanTween.value(_box.gameObject, 0, _addValue, 0.5f).setOnUpdate((float in_float)=>
			{
				_box.text.text = Mathf.CeilToInt(in_float).ToString();
			}).setOnComplete(()=>
				{
					LeanTween.scale(_box.gameObject, Vector3.one * 0.2f, 0.2f).setEase(LeanTweenType.punch).setOnComplete(()=>
						{
							LeanTween.move(_box.gameObject, InterfaceManager.instance.coinText.transform.position, 0.5f).setOnComplete(()=>
								{
									InterfaceManager.instance.PunchCoinText();
									GameData.displayCoin = GameData.displayCoin + _addValue;
									_box.gameObject.SetActive(false);
								});
						});
				});
		}		
	}

	/// <summary>
	/// Diamond version of BigCoinReward: the same split and count, punch and flight, but it targets
	/// the diamond text and GameData.displayDiamond, and it plays a drop sound first.
	/// </summary>
	public void BigDiamondReward (bool in_isUpdate, Vector3 in_vector3, ObscuredInt in_value)
	{
		SoundHandler.DropDiamondSound();
		if(in_isUpdate)
			GameData.AddDiamond(in_value);
		ObscuredInt _left = in_value;
		// Always 1 for the same reason as in BigCoinReward.
		int _num = Random.Range(1, 2);
		for(int i = 0; i < _num; i++)
		{
			TextEffectBoxData _box = DiamondReward(in_vector3, in_value);
			ObscuredInt _addValue = (int)Mathf.FloorToInt((float)(int)in_value / _num);
			_left = _left - _addValue;
			if(i == _num - 1)
				_addValue = _addValue + _left;
			_box.gameObject.SetActive(true);
			_box.text.text = "0";
			_box.rect.SetSiblingIndex(boxes.Count - 1);
			LeanTween.value(_box.gameObject, 0, _addValue, 0.5f).setOnUpdate((float in_float)=>
			{
				_box.text.text = Mathf.CeilToInt(in_float).ToString();
			}).setOnComplete(()=>
				{
					LeanTween.scale(_box.gameObject, Vector3.one * 0.2f, 0.2f).setEase(LeanTweenType.punch).setOnComplete(()=>
						{
							LeanTween.move(_box.gameObject, InterfaceManager.instance.diamondText.transform.position, 0.5f).setOnComplete(()=>
								{
									InterfaceManager.instance.PunchDiamondText();
									GameData.displayDiamond = GameData.displayDiamond + _addValue;
									_box.gameObject.SetActive(false);
									SoundHandler.GetDiamondSound();
								});
						});
				});
		}
	}

	/// <summary>
	/// Same as the overload above, parented under in_layer.
	/// </summary>
	public void BigDiamondReward (bool in_isUpdate, Vector3 in_vector3, ObscuredInt in_value, Transform in_layer)
	{
		SoundHandler.DropDiamondSound();
		if(in_isUpdate)
			GameData.AddDiamond(in_value);
		ObscuredInt _left = in_value;
		int _num = Random.Range(1, 2);
		for(int i = 0; i < _num; i++)
		{
			TextEffectBoxData _box = DiamondReward(in_vector3, in_value, in_layer);
			ObscuredInt _addValue = (int)Mathf.FloorToInt((float)(int)in_value / _num);
			_left = _left - _addValue;
			if(i == _num - 1)
				_addValue = _addValue + _left;
			_box.gameObject.SetActive(true);
			_box.text.text = "0";
			_box.rect.SetSiblingIndex(boxes.Count - 1);
			LeanTween.value(_box.gameObject, 0, _addValue, 0.5f).setOnUpdate((float in_float)=>
			{
				_box.text.text = Mathf.CeilToInt(in_float).ToString();
			}).setOnComplete(()=>
				{
					LeanTween.scale(_box.gameObject, Vector3.one * 0.2f, 0.2f).setEase(LeanTweenType.punch).setOnComplete(()=>
						{
							LeanTween.move(_box.gameObject, InterfaceManager.instance.diamondText.transform.position, 0.5f).setOnComplete(()=>
								{
									InterfaceManager.instance.PunchDiamondText();
									GameData.displayDiamond = GameData.displayDiamond + _addValue;
									_box.gameObject.SetActive(false);
									SoundHandler.GetDiamondSound();
								});
						});
				});
		}
	}

	/// <summary>
	/// Flies one unlabeled experience piece to the experience text in 0.6 s; experience is granted
	/// only on arrival, never up front.
	/// </summary>
	public void BigExpReward (Vector3 in_vector3, ObscuredInt in_value)
	{
		ObscuredInt _left = in_value;
		int _num = 1;
		for(int i = 0; i < _num; i++)
		{
			TextEffectBoxData _box = ExpReward(in_vector3, in_value);
			ObscuredInt _addValue = (int)Mathf.FloorToInt((float)(int)in_value / _num);
			_left = _left - _addValue;
			if(i == _num - 1)
				_addValue = _addValue + _left;
			_box.gameObject.SetActive(true);
			_box.text.text = string.Empty;
			_box.rect.SetSiblingIndex(boxes.Count - 1);
			LeanTween.move(_box.gameObject, InterfaceManager.instance.expText.transform.position, 0.6f).setOnComplete(()=>
				{
					GameData.AddExp(_addValue);
					InterfaceManager.instance.PunchExpText();
					_box.gameObject.SetActive(false);
				});
		}	
	}

	/// <summary>
	/// Uses boxGroup as the layer.
	/// </summary>
	public void BigExpMoreReward (Vector3 in_vector3, ObscuredInt in_value, ObscuredInt in_count)
	{
		this.BigExpMoreReward(in_vector3, in_value, in_count, boxGroup);
	}

	/// <summary>
	/// Scatters in_count pieces, or one when effects are off, in the same way as BigCoinShopReward.
	/// </summary>
	public void BigExpMoreReward (Vector3 in_vector3, ObscuredInt in_value, ObscuredInt in_count, Transform in_layer)
	{
		ObscuredInt _left = in_value;
		int _num = in_count;
		if(!(bool)GameData.localOnEffect)
			_num = 1;
		for(int i = 0; i < _num; i++)
		{
			TextEffectBoxData _box = ExpReward(in_vector3, in_value, in_layer);
			ObscuredInt _addValue = (int)Mathf.FloorToInt((float)(int)in_value / _num);
			_left = _left - _addValue;
			ObscuredInt _index = i;
			if(i == _num - 1)
				_addValue = _addValue + _left;
			_box.gameObject.SetActive(true);
			_box.text.text = string.Empty;
			_box.rect.SetSiblingIndex(boxes.Count - 1);
			LeanTween.move(_box.gameObject, new Vector2(_box.transform.position.x + Random.Range(-0.6f, 0.6f), _box.transform.position.y + Random.Range(-0.6f, 0.6f)), Random.Range(0.2f, 0.4f)).setOnComplete(()=>
				{
					float _time = Random.Range(0.6f, 0.9f);
					_box.travelAnimation.StartAnimation(_box.transform.position, InterfaceManager.instance.expText.transform, _time);
					LeanTween.delayedCall(_time, DelayCall).setOnComplete(()=>
					{
						// Experience is granted once, in full, when the piece with index 0 lands;
						// the random flight times mean other pieces may arrive before or after it.
						if(_index == 0)
						{
							InterfaceManager.instance.PunchExpText();
							GameData.AddExp(in_value);
						}
						_box.travelAnimation.enabled = false;
						_box.gameObject.SetActive(false);
					});
				});
		}	
	}

	/// <summary>
	/// The label is set to the amount and then replaced at once by the count-up from 0. The real
	/// points are added up front only when in_isUpdate is set; the display rises when the piece
	/// lands.
	/// </summary>
	public void BigSpecialPointReward (bool in_isUpdate, Vector3 in_vector3, ObscuredInt in_value)
	{
		if(in_isUpdate)
			GameData.AddSpecialPoint(in_value);
		ObscuredInt _left = in_value;
		int _num = 1;
		for(int i = 0; i < _num; i++)
		{
			TextEffectBoxData _box = SpecialPointReward(in_vector3, in_value);
			ObscuredInt _addValue = (int)Mathf.FloorToInt((float)(int)in_value / _num);
			_left = _left - _addValue;
			if(i == _num - 1)
				_addValue = _addValue + _left;
			_box.gameObject.SetActive(true);
			_box.text.text = _addValue.ToString();
			_box.rect.SetSiblingIndex(boxes.Count - 1);
			LeanTween.value(_box.gameObject, 0, _addValue, 0.5f).setOnUpdate((float in_float)=>
			{
				_box.text.text = Mathf.CeilToInt(in_float).ToString();
			}).setOnComplete(()=>
				{
					LeanTween.scale(_box.gameObject, Vector3.one * 0.2f, 0.2f).setEase(LeanTweenType.punch).setOnComplete(()=>
						{
							LeanTween.move(_box.gameObject, InterfaceManager.instance.specialPointText.transform.position, 0.5f).setOnComplete(()=>
								{
									InterfaceManager.instance.PunchSpecialPointText();
									GameData.displaySpecialPoint = GameData.displaySpecialPoint + _addValue;
									_box.gameObject.SetActive(false);
								});
						});
				});
		}
	}

	/// <summary>
	/// Same as the overload above, parented under in_layer.
	/// </summary>
	public void BigSpecialPointReward (bool in_isUpdate, Vector3 in_vector3, ObscuredInt in_value, Transform in_layer)
	{
		if(in_isUpdate)
			GameData.AddSpecialPoint(in_value);
		ObscuredInt _left = in_value;
		int _num = 1;
		for(int i = 0; i < _num; i++)
		{
			TextEffectBoxData _box = SpecialPointReward(in_vector3, in_value, in_layer);
			ObscuredInt _addValue = (int)Mathf.FloorToInt((float)(int)in_value / _num);
			_left = _left - _addValue;
			if(i == _num - 1)
				_addValue = _addValue + _left;
			_box.gameObject.SetActive(true);
			_box.text.text = _addValue.ToString();
			_box.rect.SetSiblingIndex(boxes.Count - 1);
			LeanTween.value(_box.gameObject, 0, _addValue, 0.5f).setOnUpdate((float in_float)=>
			{
				_box.text.text = Mathf.CeilToInt(in_float).ToString();
			}).setOnComplete(()=>
				{
					LeanTween.scale(_box.gameObject, Vector3.one * 0.2f, 0.2f).setEase(LeanTweenType.punch).setOnComplete(()=>
						{
							LeanTween.move(_box.gameObject, InterfaceManager.instance.specialPointText.transform.position, 0.5f).setOnComplete(()=>
								{
									InterfaceManager.instance.PunchSpecialPointText();
									GameData.displaySpecialPoint = GameData.displaySpecialPoint + _addValue;
									_box.gameObject.SetActive(false);
								});
						});
				});
		}
	}

	/// <summary>
	/// A treasure-box icon rises one unit over 1 s, waits 0.5 s, then flies to the first notice
	/// button in 0.3 s, and only then adds the notice. NoticeManager must have at least one notice
	/// button.
	/// </summary>
	public void TreasureBoxReward (Vector3 in_vector3, NoticeType in_type)
	{
		Image _temp = CreateImage();
		_temp.sprite = InterfaceManager.getTreasureBoxSprite();
		_temp.transform.localScale = Vector3.one;
		_temp.transform.position = in_vector3;
		// The world position is set first, and then the local position is passed through
		// Formula.FixVector3ZPosition with 0.
		_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		_temp.gameObject.SetActive(true);
		LeanTween.cancel(_temp.gameObject);
		LeanTween.move(_temp.gameObject, _temp.transform.position + Vector3.up * 1, 1).setEase(LeanTweenType.easeOutQuad).setOnComplete(()=>
		{
			LeanTween.move(_temp.gameObject, NoticeManager.instance.noticeButtons[0].transform.position, 0.3f).setDelay(0.5f).setOnComplete(()=>
			{
				NoticeManager.instance.AddNoticeList(in_type);
				_temp.gameObject.SetActive(false);
			});
		});
	}

	/// <summary>
	/// Moves the text out of textGroup into in_layer. Both tweens end at 1.2 s (the move lasts 1.2
	/// s; the fade takes 0.5 s after a 0.7 s delay), and either completion hides it. The font stays
	/// at the 20 that CreateText resets to.
	/// </summary>
	public void TextEffect (Vector3 in_vector3, string in_box, Color in_color, Transform in_layer, ObscuredFloat in_moveY)
	{
		BaseBoxData _text = CreateText();
		_text.transform.SetParent(in_layer);
		_text.transform.localScale = Vector3.one;
		_text.transform.position = in_vector3;
		_text.gameObject.SetActive(true);
		_text.baseText.text = in_box;
		_text.baseText.color = in_color;
		LeanTween.moveLocalY(_text.gameObject, _text.transform.localPosition.y + (float)in_moveY, 1.2f).setOnComplete(()=>
			{
				_text.gameObject.SetActive(false);
			});
		LeanTween.alphaCanvas(_text.canavsGroup, 0, 0.5f).setDelay(0.7f).setOnComplete(()=>
			{
				_text.gameObject.SetActive(false);
			});
	}

	/// <summary>
	/// Same as the overload above but with a caller-chosen font size; BigCoinShopReward uses it for
	/// its total label.
	/// </summary>
	public void TextEffect (Vector3 in_vector3, string in_box, Color in_color, Transform in_layer, ObscuredFloat in_moveY, int in_fontSize)
	{
		BaseBoxData _text = CreateText();
		_text.baseText.fontSize = in_fontSize;
		_text.transform.SetParent(in_layer);
		_text.transform.localScale = Vector3.one;
		_text.transform.position = in_vector3;
		_text.gameObject.SetActive(true);
		_text.baseText.text = in_box;
		_text.baseText.color = in_color;
		LeanTween.moveLocalY(_text.gameObject, _text.transform.localPosition.y + (float)in_moveY, 1.2f).setOnComplete(()=>
			{
				_text.gameObject.SetActive(false);
			});
		LeanTween.alphaCanvas(_text.canavsGroup, 0, 0.5f).setDelay(0.7f).setOnComplete(()=>
			{
				_text.gameObject.SetActive(false);
			});
	}

	public void AttackHit(Vector3 in_vector3)
	{
		ParticleSystem _hit = CreateHit();
		_hit.transform.position = in_vector3;
		_hit.gameObject.SetActive(true);
		// A zero-length scale acts as a 0.3-second timer that hides the hit particle.
		LeanTween.scale(_hit.gameObject, Vector3.one, 0).setDelay(0.3f).setOnComplete(()=>
		{
			_hit.gameObject.SetActive(false);
		});

	}

	/// <summary>
	/// Pops a speech bubble from zero to full scale over 0.8 s. Each update re-projects the
	/// followed transform's position, 3 up and 1 left, into UI space, so the bubble tracks a moving
	/// target. The bubble is hidden as soon as the scale finishes.
	/// </summary>
	public void MsgDialog (Dialog in_dialog, Transform in_transform)
	{
		BaseBoxData _temp = this.MsgDialogImage(in_transform.position);
		_temp.transform.localScale = Vector3.zero;
		// The sprite is requested by the enum member's name, such as "Reloading".
		_temp.baseImage.sprite = InterfaceManager.getCharacterDialog(in_dialog.ToString());
		_temp.gameObject.SetActive(true);
		LeanTween.scale(_temp.gameObject, Vector3.one, 0.8f).setEase(LeanTweenType.easeOutElastic).setOnUpdate((Vector3 in_vector)=>
		{
			_temp.transform.position = InterfaceManager.WorldPositionToUIPosition(in_transform.position + Vector3.up * 3 + Vector3.left);
			_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		}).setOnComplete(()=>
		{
			_temp.gameObject.SetActive(false);
		}
		);
	}

	/// <summary>
	/// Same as the overload above but also shows in_msg. The other overload relies on
	/// MsgDialogImage clearing the text.
	/// </summary>
	public void MsgDialog (Dialog in_dialog, ObscuredString in_msg, Transform in_transform)
	{
		BaseBoxData _temp = this.MsgDialogImage(in_transform.position);
		_temp.transform.localScale = Vector3.zero;
		_temp.baseImage.sprite = InterfaceManager.getCharacterDialog(in_dialog.ToString());
		_temp.baseText.text = in_msg;
		_temp.gameObject.SetActive(true);
		LeanTween.scale(_temp.gameObject, Vector3.one, 0.8f).setEase(LeanTweenType.easeOutElastic).setOnUpdate((Vector3 in_vector)=>
			{
				_temp.transform.position = InterfaceManager.WorldPositionToUIPosition(in_transform.position + Vector3.up * 3 + Vector3.left);
				_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
			}).setOnComplete(()=>
				{
					_temp.gameObject.SetActive(false);
			}
		);
	}

	public void AddBulletShell(Vector3 in_vector3, Vector3 in_dir, Vector3 in_angle)
	{
		BulletShellData _temp = CreateBulletShell();
		// Places the shell 1.2 to 1.5 units along in_dir from in_vector3 before StartBulletShell
		// takes over.
		_temp.transform.position = in_vector3 + in_dir * Random.Range(1.2f, 1.5f);
		_temp.StartBulletShell(in_dir, in_angle);
	}


	/// <summary>
	/// Reuses the first inactive shell; new ones are scaled to (20,20,35). The shell is not
	/// activated here.
	/// </summary>
	BulletShellData CreateBulletShell()
	{
		for(int i = 0; i < bulletShells.Count; i++)
		{
			if(!bulletShells[i].gameObject.activeSelf)
			{
				return bulletShells[i];
			}
		}
		BulletShellData _temp = Instantiate(bulletShell.gameObject).GetComponent<BulletShellData>();	
		_temp.transform.SetParent(bulletShallGroup);
		// The shell prefab is cloned at unit scale, so new shells need this scale set explicitly.
		_temp.transform.localScale = new Vector3(20,20,35);
		bulletShells.Add(_temp);
		return _temp;
	}

	/// <summary>
	/// Returns a pooled bullet for in_gunType; the caller drives its flight and must deactivate it
	/// to return it to the pool.
	/// </summary>
	public BulletBoxData ShootBullet(Vector3 in_start, ObscuredInt in_gunType)
	{
		BulletBoxData _temp = CreateBullet(in_gunType);
		_temp.transform.localScale = Vector3.one;
		_temp.transform.position = in_start;
		return _temp;
	}

	/// <summary>
	/// Prepares a pooled image at a world position with zero rotation, unit scale and white color.
	/// </summary>
	Image Image (Vector3 in_vector3)
	{
		Image _temp = CreateImage();
		_temp.transform.localScale = Vector3.one;
		_temp.transform.localEulerAngles = Vector3.zero;
		_temp.transform.position = in_vector3;
		_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		_temp.gameObject.SetActive(true);
		_temp.color = Color.white;
		return _temp;
	}


	/// <summary>
	/// Pulls a pooled text and places it at a world position with white color; the caller then sets
	/// its size, color and tweens.
	/// </summary>
	BaseBoxData AttackText(Vector3 in_vector3, string in_value)
	{
		BaseBoxData _text = CreateText();
		_text.transform.position = in_vector3;
		_text.transform.localPosition = Formula.FixVector3ZPosition(_text.transform.localPosition, 0);
		_text.gameObject.SetActive(true);
		_text.baseText.text = in_value.ToString();
		_text.baseText.color = Color.white;
		return _text;
	}

	BaseBoxData MsgDialogImage (Vector3 in_vector3)
	{
		BaseBoxData _temp = CreateMsgDialogPlayer();
		_temp.transform.position = in_vector3;
		_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		_temp.gameObject.SetActive(true);
		_temp.baseImage.color = Color.white;
		_temp.baseText.text = string.Empty;
		return _temp;
	}

	/// <summary>
	/// Without a layer the label starts at "0", ready for the count-up; the layered overload below
	/// writes the full amount instead.
	/// </summary>
	TextEffectBoxData CoinReward (Vector3 in_vector3, ObscuredLong in_value)
	{
		TextEffectBoxData _temp = CreateBox();
		_temp.image.sprite = InterfaceManager.getCoinSprite();
		_temp.transform.position = in_vector3;
		_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		_temp.gameObject.SetActive(true);
		_temp.text.text = "0";
		_temp.text.color = Color.yellow;
		return _temp;
	}

	TextEffectBoxData CoinReward (Vector3 in_vector3, ObscuredLong in_value, Transform in_layer)
	{
		TextEffectBoxData _temp = CreateBox(in_layer);
		_temp.image.sprite = InterfaceManager.getCoinSprite();
		_temp.transform.position = in_vector3;
		_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		_temp.gameObject.SetActive(true);
		_temp.text.text = in_value.ToString();
		_temp.text.color = Color.yellow;
		return _temp;
	}


	/// <summary>
	/// Activates the box right away so the next CreateBox call in a caller's loop returns a
	/// different box.
	/// </summary>
	TextEffectBoxData DiamondReward (Vector3 in_vector3, ObscuredInt in_value)
	{
		TextEffectBoxData _temp = CreateBox();
		_temp.image.sprite = InterfaceManager.getDiamondSprite();
		_temp.transform.position = in_vector3;
		_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		_temp.gameObject.SetActive(true);
		_temp.text.text = in_value.ToString();
		_temp.text.color = Color.white;
		return _temp;
	}

	TextEffectBoxData DiamondReward (Vector3 in_vector3, ObscuredInt in_value, Transform in_layer)
	{
		TextEffectBoxData _temp = CreateBox(in_layer);
		_temp.image.sprite = InterfaceManager.getDiamondSprite();
		_temp.transform.position = in_vector3;
		_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		_temp.gameObject.SetActive(true);
		_temp.text.text = in_value.ToString();
		_temp.text.color = Color.white;
		return _temp;
	}

	TextEffectBoxData ExpReward (Vector3 in_vector3, ObscuredInt in_value)
	{
		TextEffectBoxData _temp = CreateBox();
		_temp.image.sprite = InterfaceManager.getExpSprite();
		_temp.transform.position = in_vector3;
		_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		_temp.gameObject.SetActive(true);
		_temp.text.text = string.Empty;
		_temp.text.color = Color.white;
		return _temp;
	}

	TextEffectBoxData ExpReward (Vector3 in_vector3, ObscuredInt in_value, Transform in_layer)
	{
		TextEffectBoxData _temp = CreateBox(in_layer);
		_temp.image.sprite = InterfaceManager.getExpSprite();
		_temp.transform.position = in_vector3;
		_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		_temp.gameObject.SetActive(true);
		_temp.text.text = string.Empty;
		_temp.text.color = Color.white;
		return _temp;
	}

	TextEffectBoxData SpecialPointReward (Vector3 in_vector3, ObscuredInt in_value)
	{
		TextEffectBoxData _temp = CreateBox();
		_temp.image.sprite = InterfaceManager.getSpecialPointSprite();
		_temp.transform.position = in_vector3;
		_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		_temp.gameObject.SetActive(true);
		_temp.text.text = in_value.ToString();
		_temp.text.color = Color.white;
		return _temp;
	}

	TextEffectBoxData SpecialPointReward (Vector3 in_vector3, ObscuredInt in_value, Transform in_layer)
	{
		TextEffectBoxData _temp = CreateBox(in_layer);
		_temp.image.sprite = InterfaceManager.getSpecialPointSprite();
		_temp.transform.position = in_vector3;
		_temp.transform.localPosition = Formula.FixVector3ZPosition(_temp.transform.localPosition, 0);
		_temp.gameObject.SetActive(true);
		_temp.text.text = in_value.ToString();
		_temp.text.color = Color.white;
		return _temp;
	}

	/// <summary>
	/// Reset() runs on both reused and new boxes so state left by a previous effect does not carry
	/// over.
	/// </summary>
	TextEffectBoxData CreateBox ()
	{
		for(int i = 0; i < boxes.Count; i++)
		{
			if(!boxes[i].gameObject.activeSelf)
			{
				boxes[i].transform.SetParent(boxGroup);
				boxes[i].Reset();
				return boxes[i];
			}
		}
		TextEffectBoxData _temp = Instantiate(box.gameObject).GetComponent<TextEffectBoxData>();
		_temp.transform.SetParent(boxGroup);
		_temp.Reset();
		boxes.Add(_temp);
		return _temp;
	}

	/// <summary>
	/// Same as CreateBox() but reparents into in_layer, so a reused box can move between layers.
	/// </summary>
	TextEffectBoxData CreateBox (Transform in_layer)
	{
		for(int i = 0; i < boxes.Count; i++)
		{
			if(!boxes[i].gameObject.activeSelf)
			{
				boxes[i].transform.SetParent(in_layer);
				boxes[i].Reset();
				return boxes[i];
			}
		}
		TextEffectBoxData _temp = Instantiate(box.gameObject).GetComponent<TextEffectBoxData>();
		_temp.transform.SetParent(in_layer);
		_temp.Reset();
		boxes.Add(_temp);
		return _temp;
	}

	/// <summary>
	/// Alpha and font size are reset because earlier uses fade the canvas group to 0 and change the
	/// font size.
	/// </summary>
	BaseBoxData CreateText ()
	{
		for(int i = 0; i < texts.Count; i++)
		{
			if(!texts[i].gameObject.activeSelf)
			{
				texts[i].transform.SetParent(textGroup);
				texts[i].canavsGroup.alpha = 1;
				texts[i].baseText.fontSize = 20;
				return texts[i];
			}
		}
		BaseBoxData _temp = Instantiate(text.gameObject).GetComponent<BaseBoxData>();
		_temp.transform.SetParent(textGroup);
		_temp.baseText.fontSize = 20;
		_temp.canavsGroup.alpha = 1;
		texts.Add(_temp);
		return _temp;
	}

	ParticleSystem CreateHit ()
	{
		for(int i = 0; i < hitParticles.Count; i++)
		{
			if(!hitParticles[i].gameObject.activeSelf)
			{
				// Reused hits keep whatever scale they had; only new instances get unit scale.
				hitParticles[i].transform.SetParent(hitGroup);
				return hitParticles[i];
			}
		}
		ParticleSystem _temp = Instantiate(hit.gameObject).GetComponent<ParticleSystem>();
		_temp.transform.SetParent(hitGroup);
		_temp.transform.localScale = Vector3.one;
		hitParticles.Add(_temp);
		return _temp;
	}

	/// <summary>
	/// Clears leftover message text so a bubble without a message shows none.
	/// </summary>
	BaseBoxData CreateMsgDialogPlayer ()
	{
		for(int i = 0; i < msgDialogs.Count; i++)
		{
			if(!msgDialogs[i].gameObject.activeSelf)
			{
				msgDialogs[i].transform.SetParent(msgDialogGroup);
				msgDialogs[i].baseText.text = string.Empty;
				return msgDialogs[i];
			}
		}
		BaseBoxData _temp = Instantiate(msgDialog.gameObject).GetComponent<BaseBoxData>();
		_temp.transform.SetParent(msgDialogGroup);
		_temp.baseText.text = string.Empty;
		msgDialogs.Add(_temp);
		return _temp;
	}

	Image CreateImage ()
	{
		for(int i = 0; i < images.Count; i++)
		{
			if(!images[i].gameObject.activeSelf)
			{
				images[i].transform.SetParent(imageGroup);
				return images[i];
			}
		}
		Image _temp = Instantiate(image.gameObject).GetComponent<Image>();
		_temp.transform.SetParent(imageGroup);
		images.Add(_temp);
		return _temp;
	}

	/// <summary>
	/// A pooled bullet is reused only if it is inactive and of the same gun type. Otherwise a new
	/// one is cloned from baseBullets at index in_gunType, which must be a valid index.
	/// </summary>
	BulletBoxData CreateBullet (ObscuredInt in_gunType)
	{
		for(int i = 0; i < bullets.Count; i++)
		{
			if(!bullets[i].gameObject.activeSelf && bullets[i].gunType == (int)in_gunType)
			{
				bullets[i].transform.SetParent(bulletGroup);
				// Reused bullets are activated here; a new instance keeps the active state of its
				// baseBullets template.
				bullets[i].gameObject.SetActive(true);
				return bullets[i];
			}
		}
		BulletBoxData _temp = Instantiate(baseBullets[(int)in_gunType].gameObject).GetComponent<BulletBoxData>();
		_temp.transform.SetParent(bulletGroup);
		bullets.Add(_temp);
		return _temp;
	}
}
