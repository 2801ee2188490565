using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class HudFloatingActionButtonBasic : HudFloatingActionButtonBase<FloatingActionButtonBaseParameters>
    {
        protected override IPromise InitializeData()
        {
            // Add action from parameters container, used on runtime
            SetAction(Model.Action);

            return base.InitializeData();
        }
    }
}
