/*
 * Configures PlayerRegisterAccountContent with the validity callback and an optional message key.
 * It also sets whether the password field is shown and whether it is checked against the length
 * and character rules.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class PlayerRegisterAccountContentParameters : IWidgetModel
    {
        public PlayerRegisterAccountContentParameters()
        {
            this.UsePasswordField = true;
            this.ConstrainPasswordField = true;
        }

        public Action<bool> OnValidateInput { get; set; }
        public bool UsePasswordField { get; set; }
        public bool ConstrainPasswordField { get; set; }
        public LocalizationKey MessageKey { get; set; }
    }
}
