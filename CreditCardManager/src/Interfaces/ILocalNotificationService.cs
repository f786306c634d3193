/*
 * Schedules a local notification under an int id at a given time with a repeat interval; Cancel
 * removes it by the same id.
 */
using System;
using CreditCardManager.Infrastructure;

namespace CreditCardManager.Interfaces
{
    public interface ILocalNotificationService
    {
        void LocalNotification(string title, string body, int id, DateTime notifyTime, RepeatType repeatType);
        void Cancel(int id);
    }
}
