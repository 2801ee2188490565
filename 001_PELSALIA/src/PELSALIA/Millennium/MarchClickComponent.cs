using System;
using ElroRia.Millenium.Inputs.World;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// The clickable part of a march vehicle: a world click on it tells the vehicle, which
    /// subscribes to OnClick while it is enabled.
    /// </summary>
    public class MarchClickComponent : MonoBehaviour, IWorldObjectClickable
    {
        public event Action OnClick;

        public long MarchId { get; set; }

        public long Id => MarchId;

        public bool IsClickable => isActiveAndEnabled;

        public int Priority => (int)WorldObjectClickablePriority.March;

        public bool BlocksRaycasts => true;

        public void OnWorldObjectClicked(InputEvent eventData)
        {
            OnClick?.Invoke();
        }
    }
}
