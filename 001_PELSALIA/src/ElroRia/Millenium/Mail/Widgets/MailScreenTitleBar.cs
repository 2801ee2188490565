/*
 * Title bar that holds a compose button slot, and GetButton exposes that slot's content as a
 * DefaultButtonWidget to callers.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public class MailScreenTitleBar : ScreenTitleBarBase
    {
        [SerializeField] 
        protected DefaultButtonSlotContentBehaviour Compose = default;

        public DefaultButtonWidget GetButton()
        {
           return Compose.GetSlotContent().As<DefaultButtonWidget>();
        }
    }
}
