/*
 * Tracks the player's single hospital task and keeps it in step with the server. Server data
 * arrives through the list overload of UpdateHospitalTask, which adds, updates or completes the
 * stored task; each change reschedules or cancels the hospital local notification, and completion
 * or cancellation sends one notice per unit entry before clearing the field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Com.Elroria.Millennium.Protobuf.Military;
using PELSALIA.Millennium;
using ElroRia.Millenium.Units.Data;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Moonshots.Millenium.Notifications;

namespace ElroRia.Moonshots.Millenium.Network
{
    [Serializable]
    public sealed class PlayerData
    {
        /// <summary>
        /// Null when no task is in progress; the add method refuses to replace a non-null task.
        /// </summary>
        public HospitalTask HospitalTask;

        public PlayerData()
        {
        }

        #region HospitalTask

        /// <summary>
        /// A null task or one with no seconds left is ignored, so nothing is stored or scheduled
        /// for it.
        /// </summary>
        public void AddHospitalTask(HospitalsTask protobufTask )
        {
            if( protobufTask != null && protobufTask.TaskDuration.SecondsUntilEnd > 0)
            {
                // The existing task is kept and the new one dropped after logging.
                if (HospitalTask != null)
                {
                    Debug.LogError("Trying to start task while one is already in progress.");
                    return;
                }
                HospitalTask = new HospitalTask( protobufTask.Id, protobufTask.UnitsList, protobufTask.TaskDuration, protobufTask.CanRequestHelp);
                this.ScheduleLocalNotification(this.HospitalTask);
            }
        }

        /// <summary>
        /// Builds a unit summary text such as "5 X / 3 Y", sent with the notification's id, type and
        /// seconds left as its text's argument.
        /// </summary>
        private void ScheduleLocalNotification(HospitalTask hospitalTask)
        {
            StringBuilder msg = new StringBuilder();
            UnitsSystem us = Systems.Get<UnitsSystem>();
            // Reads the units from the stored task, not the argument; every caller passes the
            // stored task, so both agree. The separator goes between entries only, never after the
            // last.
            for (int i = 0; i < this.HospitalTask.UnitsList.Count; i++)
            {
                long amount = this.HospitalTask.UnitsList[i].Amount;
                string unitName = Systems.Get<LocalizationSystem>().Text(us.GetName(this.HospitalTask.UnitsList[i].WodId));
                msg.Append(amount).Append(" ").Append(unitName);
                if (i + 1 < this.HospitalTask.UnitsList.Count)
                {
                    msg.Append(" / ");
                }
            }
            EventsManager.SendEvent(new ScheduleLocalNotificationEvent().Set(Systems.Get<INotificationsHolder>().Notifications.HospitalRevivalComplete.Id, ElroRia.Moonshots.Millenium.Notifications.LocalNotificationType.HOSPITAL, hospitalTask.SecondsLeft, msg.ToString()));
        }

        /// <summary>
        /// Expects a stored task, since it writes into it; the list overload only calls it then.
        /// The server's remaining seconds replace the local value before choosing between
        /// completion and rescheduling.
        /// </summary>
        public void UpdateHospitalTask( HospitalsTask protobufTask )
        {
            if( protobufTask != null)
            {
                this.HospitalTask.SecondsLeft = protobufTask.TaskDuration.SecondsUntilEnd;

                if (this.HospitalTask.IsFinished)
                {
                    this.CompletHospitalTask();
                }
                else
                {
                    this.ScheduleLocalNotification(this.HospitalTask);
                }
            }
        }

        /// <summary>
        /// Cancels any scheduled hospital reminder, sends one notice per unit entry such as "5 X",
        /// and clears the task last because the loop still reads it.
        /// </summary>
        public void CompletHospitalTask()
        {
            EventsManager.SendEvent(new CancelLocalNotificationEvent(Notifications.LocalNotificationType.HOSPITAL));
            UnitsSystem us = Systems.Get<UnitsSystem>();
            for (int i = 0; i < HospitalTask.UnitsList.Count; i++)
            {
                long amount = this.HospitalTask.UnitsList[i].Amount;
                string unitName = Systems.Get<LocalizationSystem>().Text(us.GetName(this.HospitalTask.UnitsList[i].WodId));
                EventsManager.SendEvent(new NotificationEvent(Systems.Get<INotificationsHolder>().Notifications.HospitalRevivalComplete.Id, amount + " " + unitName));
            }
            this.DestroyHospitalTask();
        }

        /// <summary>
        /// Only the first server task is used. An empty or null list means the server has no task,
        /// so a stored one is completed; otherwise a stored task is updated and a missing one
        /// added.
        /// </summary>
        public void UpdateHospitalTask(List<HospitalsTask> protobufTasks)
        {
            if (protobufTasks == null || protobufTasks.Count == 0)
            {
                if (this.HospitalTask != null)
                {
                    this.CompletHospitalTask();
                }
            }
            else if (this.HospitalTask != null)
            {
                this.UpdateHospitalTask(protobufTasks[0]);
            }
            else
            {
                this.AddHospitalTask(protobufTasks[0]);
            }
        }

        /// <summary>
        /// Same as completion but with the cancelled notice.
        /// </summary>
        public void CancelHospitalTask()
        {
            // Unlike completion, amount and name go as separate arguments to the cancelled notice;
            // a stored task is required.
            EventsManager.SendEvent(new CancelLocalNotificationEvent(Notifications.LocalNotificationType.HOSPITAL));
            UnitsSystem us = Systems.Get<UnitsSystem>();
            for (int i = 0; i < HospitalTask.UnitsList.Count; i++)
            {
                long amount = this.HospitalTask.UnitsList[i].Amount;
                string unitName = Systems.Get<LocalizationSystem>().Text(us.GetName(this.HospitalTask.UnitsList[i].WodId));
                EventsManager.SendEvent(new NotificationEvent(Systems.Get<INotificationsHolder>().Notifications.HospitalRevivalCancelled.Id, amount, unitName));
            }
            this.DestroyHospitalTask();
        }

        private void DestroyHospitalTask()
        {
            this.HospitalTask = null;
        }
        #endregion
    }
}
