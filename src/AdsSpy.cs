using UnityEngine;
using System.Collections;



/// <summary>
/// Sends one ad request to AdsController at the lifecycle event chosen in spyStart, either at once
/// or after startTimer seconds.
/// </summary>
public class AdsSpy : MonoBehaviour
{
	public float startTimer = 0;
	public bool momental = false;
	public AdsSpyStartEvent spyStart = AdsSpyStartEvent.START;//событие старта таймера, при котором должно отправиться сообщение в класс AdsController
	public AdsEvents adsEvent = AdsEvents.NEW_SCENE;		//событие при котором ожидается реклама
	public AdsTypes adsType = AdsTypes.VIDEO;	//тип рекламы
	public float chanse = 1.0f;

	/// <summary>
	/// chanse is the probability, 0 to 1, of sending at all. It is rolled once before the wait, so
	/// a failed roll sends nothing for that event.
	/// </summary>
	IEnumerator tryToShow()
	{
		if (Random.value < this.chanse)
		{
			Debug.Log ("Chanse is ok " + this.adsType);
			yield return new WaitForSeconds(this.startTimer);
			AdsController.Instance.NewState(this.adsEvent, this.adsType);
		}
		else
		{
			Debug.Log ("Chanse is no " + this.adsType);
		}
	}

	void Awake()
	{
		// Each handler acts only when spyStart matches its event. With ENABLE or DISABLE, a
		// request is sent every time the object is toggled.
		if (this.spyStart != AdsSpyStartEvent.AWAKE)
		{
			return;
		}
		/*если нужно показать рекламу сразу, вызываем событие без таймера*/
		if(this.momental)
		{
			// momental skips both the chance roll and the delay, so the request is always sent.
			AdsController.Instance.NewState(this.adsEvent, this.adsType);
		}
		else //если нет, то через таймер (установить кол. секунд в поле startTimer в редакторе Unity)
		{
			this.StartCoroutine("tryToShow");
		}
	}
	void Start()
	{
		if (this.spyStart != AdsSpyStartEvent.START)
		{
			return;
		}
		/*если нужно показать рекламу сразу, вызываем событие без таймера*/
		if(this.momental)
		{
			AdsController.Instance.NewState(this.adsEvent, this.adsType);
		}
		else //если нет, то через таймер (установить кол. секунд в поле startTimer в редакторе Unity)
		{
			this.StartCoroutine("tryToShow");
		}
	}
	void OnEnable()
	{
		if (this.spyStart != AdsSpyStartEvent.ENABLE)
		{
			return;
		}
		/*если нужно показать рекламу сразу, вызываем событие без таймера*/
		if(this.momental)
		{
			AdsController.Instance.NewState(this.adsEvent, this.adsType);
		}
		else //если нет, то через таймер (установить кол. секунд в поле startTimer в редакторе Unity)
		{
			this.StartCoroutine("tryToShow");
		}
	}

	void OnDisable()
	{
		if (this.spyStart != AdsSpyStartEvent.DISABLE)
		{
			return;
		}
		/*если нужно показать рекламу сразу, вызываем событие без таймера*/
		if(this.momental)
		{
			AdsController.Instance.NewState(this.adsEvent, this.adsType);
		}
		else //если нет, то через таймер (установить кол. секунд в поле startTimer в редакторе Unity)
		{
			this.StartCoroutine("tryToShow");
		}
	}
}
