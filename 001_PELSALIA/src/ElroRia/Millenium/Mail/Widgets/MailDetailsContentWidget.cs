/*
 * Abstract base for mail detail content widgets, which records the slot contents spawned into it
 * in UsedSlots. ClearWidgets disposes each recorded slot that currently holds a widget and then
 * empties the list, so a subclass can fill it again.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public abstract class MailDetailsContentWidget : Widget<MailDataParameters>
    {
        protected readonly List<SlotContent> UsedSlots = new List<SlotContent>();
        
        protected void ClearWidgets()
        {
            for (int i = 0; i < UsedSlots.Count; i++)
            {
                // Slots that hold no widget are not disposed, but Clear below still removes them
                // from the list.
                if (UsedSlots[i].As<Widget>() != null)
                {
                    UsedSlots[i].Dispose();
                }  
            }
            UsedSlots.Clear();
        }
    }
}
