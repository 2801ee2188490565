/*
 * Shows one label whose localization id comes from the string parameters; the promise resolves at
 * once, with nothing loaded.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultInvestmentScreenDescription : Widget<StringParameters> 
    {
    	[SerializeField] private LabelSlotContentBehaviour _description;
    
    	protected override IPromise InitializeData()
    	{
    		_description.LabelParameters.LocId = Model.LocKey;
            return Promise.Resolved();
        }
    }
}
