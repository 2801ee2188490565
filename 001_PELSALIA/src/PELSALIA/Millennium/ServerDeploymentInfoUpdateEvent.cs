/*
 * A game event carrying a list of DeploymentData entries; Set stores the caller's list by
 * reference and returns the same instance for chaining.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerDeploymentInfoUpdateEvent : GameEvent {
        public ServerDeploymentInfoUpdateEvent() { }

        public List<DeploymentData> DeploymentDatas {
            get; private set;
        }

        public ServerDeploymentInfoUpdateEvent Set(List<DeploymentData> deploymentDatas) {
            DeploymentDatas = deploymentDatas;
            return this;
        }
    }
}
