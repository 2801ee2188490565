/*
 * Menu button that is locked while the player has no marches, rechecked through MarchSystem on
 * every IsLocked read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;

namespace PELSALIA.Millennium
{
    public class MarchManagerGameMenuButton : GameMenuButtonSerializable
    {
        public override bool IsLocked
        {
            get
            {
                var playerMarches = Systems.Get<MarchSystem>().GetPlayerMarches();
                return playerMarches.Count <= 0;
            }
        }
    }
}
