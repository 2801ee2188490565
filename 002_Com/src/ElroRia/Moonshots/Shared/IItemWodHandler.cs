/*
 * Handler for one item type, keyed by ItemType. For a given item ID it resolves the name, icon
 * widget parameters, owned amount and a get-more Action. It also supplies the icon widget as a
 * promise and formats reward amount text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public interface IItemWodHandler
    {
        string ItemType { get; }
        string GetName(int itemId);
        IPromise<Widget> GetIconWidget();
        object GetIconWidgetParameters(int itemId, object originalData);
        string GetFormattedRewardAmount(string localizedAmount);
        long GetOwnedAmmount(int itemId);
        Action GetOnGetMoreAction(int itemId, long amountNeeded);
    }
}
