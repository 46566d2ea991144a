/*
 * A Notification is a titled message carrying backwashes that run when the player accepts it.
 * Notifier holds the pending notifications and counts each one's TimeToAppear down by frame time
 * while TimeManager is not stopped. When a countdown reaches zero, Notifier hands that
 * notification to the scene's NotifierWindowVM and drops it from the list. The window freezes time
 * and shows the text; Accept hides it, resumes time and runs the stored notification's backwashes.
 * Awake seeds four quest notifications with staggered delays.
 */
using System.Collections.Generic;
using Assets.Scripts.Quests;
using Assets.Scripts.Quests.Backwashes;
using Assets.Scripts.Tools;
using UnityEngine;

namespace Assets.Scripts.Notifications
{
	public class Notification : BackwashCreator
	{
		public string Name { get; private set; }

		public string Description { get; private set; }

		public float TimeToAppear { get; set; }

		/// <summary>
		/// Uses the parameterless Run overload because a notification has no adventure or party to
		/// pass.
		/// </summary>
		public void RunBackwashes()
		{
			foreach (var backwash in Backwashes)
			{
				backwash.Run();
			}
		}

		#region Ctor

		public Notification(string name, string descripiton, float timeToAppear)
		{
			Name = name;
			Description = descripiton;
			TimeToAppear = timeToAppear;
		}

		#endregion
	}

	public class Notifier : Singleton<Notifier>
	{
		private List<Notification> _notifications;

		public void AddNotification(Notification notification)
		{
			_notifications.Add(notification);
		}

		private void Notify(Notification notification)
		{
			// The window is looked up in the scene on every notification, so a NotifierWindowVM
			// must exist when any countdown expires.
			var window = FindObjectOfType<NotifierWindowVM>();
			window.Show(notification);
			_notifications.Remove(notification);
		}

		void Update()
		{
			if (TimeManager.Instance.Stopped)
				return;

			// Iterating from the end lets Notify remove the current element without shifting the
			// indices still to be visited.
			for (var a = _notifications.Count - 1; a >= 0; a--)
			{
				var notification = _notifications[a];
				// Time.deltaTime is 0 while timeScale is 0, so countdowns also freeze while the
				// window is open; e.g. a 30 notification appears after 30 seconds of unpaused
				// play.
				notification.TimeToAppear -= Time.deltaTime;
				if (notification.TimeToAppear <= 0)
				{
					Notify(notification);
				}
			}
		}

		#region Ctor

		public Notifier()
		{
			// Awake assigns a new list as well, so anything added between construction and Awake
			// is discarded.
			_notifications = new List<Notification>();
		}

		#endregion

		#region Private using

		private void Awake()
		{
			base.Awake();
			_notifications = new List<Notification>();

			// Each seeded notification carries a NewQuestBW for a location and quest class name;
			// the delays are 30, 60, 45 and 75 seconds of running time.
			var notification0 = new Notification("Одинокий лорд",
					"Престарелый лорд Сельту направил запрос в Гильдию с просьбой о помощи. В окрестностях фамильного поместья постоянно пропадают слуги, нужно найти причину исчезновений и устранить её.",
					30);
			notification0.NewQuestBW("Поместье Селту", "SpidersQuest");
			AddNotification(notification0);


			var notification1 = new Notification("Встреча в таверне",
					"Ваш информатор Холист прислал вам письмо, в котором сообщает о планируемой встрече в короля Северного альянса эльфов Синрата и лорда Вендигрота, сира Гровура. Местом выбрана таверна \"Под оком Всевышнего\" находящаяся на пересечении дорог ведущих в Метар и Хелабаим.\nВполне вероятно, что на этой встрече может произойти что-нибудь интересное.",
					60);
			notification1.NewQuestBW("Под оком Всевышнего", "TavernMeetingQuest");
			AddNotification(notification1);

			var notification2 = new Notification("Деньги не пахнут",
					"Вам приходит запрос от трудовой артели \"Фитцджеральд и сыновья\" на предмет изучения обстоятельств пропажи отряда рабочих, пропавшего при ремонте акведуков в Сангвине. Потребуются люди с крепкими нервами и отсутствием утонченного нюха.",
					45);
			notification2.NewQuestBW("Сангуин", "DeadMensChestQuest");
			AddNotification(notification2);

			var notification3 = new Notification("Гадание по дыму",
					"К вам приходит с просьбой делегация хмурых крестьян. Немного помявшись, они говорят, что речь пойдет об урожае. Увидев, как вы начинаете меняться в лице, крестьяне спешно поясняют, что местный колдун насылает порчу на их поля. Скоро жатва, и лучше уж заплатить наемникам сейчас, чем остаться без средств к существованию позже.",
					75);
			notification3.NewQuestBW("Инса", "SmokeQuest");
			AddNotification(notification3);
		}

		#endregion
	}

	public class NotifierWindowVM : MonoBehaviour
	{
		private Notification _notification;

		public void Show(Notification notification)
		{
			// Zeroing timeScale freezes everything driven by Time.deltaTime, while Stop halts
			// components that check TimeManager.Stopped.
			Time.timeScale = 0;
                TimeManager.Instance.Stop();
			var window = transform.FindChild("NotifierWindow");
			window.gameObject.SetActive(true);
			Utils.SetChildText(gameObject, "TextHeader", notification.Name);
			Utils.SetChildText(gameObject, "TextBody", notification.Description);
			// Stored so that Accept runs this notification's backwashes; Accept therefore relies
			// on Show having been called first.
			_notification = notification;
			Utils.WindowOnTop(this);
            }

		public void Accept()
		{
			var window = transform.FindChild("NotifierWindow");
			window.gameObject.SetActive(false);
                TimeManager.Instance.Continue();
                _notification.RunBackwashes();
			// Normal time speed is restored only after the backwashes have run.
			Time.timeScale = 1;
		}
	}
}
