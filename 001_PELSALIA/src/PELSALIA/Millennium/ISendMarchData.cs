using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Interface for Sending Marches based on Special types
    /// </summary>
    public interface ISendMarchData
    {
        /// <summary>
        /// identifies the march type used on <see cref="BackendMarchCommandFunc" /> request.
        /// </summary>
        MarchType MarchType { get; }

        /// <summary>
        /// the coords of the base owning the march.
        /// </summary>
        WorldMapObjectPosition OwningBasePosition { get; }

        /// <summary>
        /// position of the target on the worldMap.
        /// </summary>
        WorldMapObjectPosition TargetPosition { get; }

        /// <summary>
        /// target object in its worldmap. Used on Events instead of World map objects.
        /// </summary>
        WorldMapObject Target { get; }

        /// <summary>
        /// hero used to execute the action.
        /// </summary>
        long HeroId { get; }

        /// <summary>
        /// subset of units from whole player force to be sent on the march.
        /// </summary>
        List<Quantity> UnitList { get; }

        /// <summary>
        /// aggressively when finalize the path of the action.
        /// </summary>
        bool Aggressive { get; }

        /// <summary>
        /// id for wod balance reference.
        /// </summary>
        int SetUpTimeId { get; }

        /// <summary>
        /// march id of specified target.
        /// </summary>
        long TargetMarchId { get; }

        /// <summary>
        /// WorldMapObject id of target.
        /// </summary>
        long TargetWorldMapObjectId { get; }

        /// <summary>
        /// World map coordinates of target.
        /// </summary>
        WorldMapCoordinates TargetCoordinates { get; }

        /// <summary>
        /// Resources on reinforce march.
        /// </summary>
        List<Quantity> ResourceList { get; }
    }
}
