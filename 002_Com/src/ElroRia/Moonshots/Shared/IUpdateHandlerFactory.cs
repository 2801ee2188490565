/*
 * Creates UpdateHandler instances, starts or stops their updates, and exposes a GameObject.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public interface IUpdateHandlerFactory
    {
        UpdateHandler CreateUpdateHandler();
        void StartUpdate(UpdateHandler updateHandler);
        void StopUpdate(UpdateHandler updateHandler);

        GameObject GetGameObject();
    }
}
