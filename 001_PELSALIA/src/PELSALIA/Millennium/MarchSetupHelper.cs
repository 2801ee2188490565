using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Sets marches up: builds the setup model for a target, opens the screen or dialog that
    /// completes it, validates it and sends it. Keeps the deployment stats the server reported
    /// for the player's base.
    /// </summary>
    public class MarchSetupHelper : MonoBehaviour
    {
        [SerializeField] private AssetReference _marchSetupScreen;
        [SerializeField] private AssetReference _setupScoutDialog;
        [SerializeField] private AssetReference _setupRallyDialog;
        [SerializeField] private MarchValidator _validator;

        private readonly Dictionary<int, DeploymentData> _deploymentData = new Dictionary<int, DeploymentData>();
        private MarchSystem _marchSystem;

        void Start()
        {
            _marchSystem = Systems.Get<MarchSystem>();
            _marchSystem.SetHelper(this);
            this.Listeners().Add<ServerDeploymentInfoUpdateEvent>(OnServerDeploymentInfoUpdateEvent);
        }

        void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void OnServerDeploymentInfoUpdateEvent(ServerDeploymentInfoUpdateEvent eventData)
        {
            _deploymentData.Clear();
            foreach (DeploymentData data in eventData.DeploymentDatas)
            {
                _deploymentData[data.WodId] = data;
            }

            EventsManager.SendEvent(new DeploymentInfoUpdatedEvent());
        }

        /// <summary>
        /// Null until the server has reported the wod.
        /// </summary>
        public DeploymentData GetDeploymentData(int wodId)
        {
            _deploymentData.TryGetValue(wodId, out DeploymentData data);
            return data;
        }

        public DeploymentStatData GetDeploymentStatData(int statId)
        {
            DeploymentData data = GetDeploymentData(statId);
            return data != null && data.StatData.Count > 0 ? data.StatData[0] : null;
        }

        public void SetupMarch(MarchType marchType, WorldMapObject target)
        {
            MarchSetupModel model = CreateModel(marchType);
            model.Target = target;
            SetupMarch(model);
        }

        public void SetupMarch(MarchType marchType, WorldMapCoordinates targetCoordinates)
        {
            MarchSetupModel model = CreateModel(marchType);
            model.TargetCoordinates = targetCoordinates;
            SetupMarch(model);
        }

        /// <summary>
        /// A march aimed at another march (joining a rally, scouting or supplying it) goes where
        /// that march is now.
        /// </summary>
        public void SetupMarch(long targetMarchId, MarchType marchType)
        {
            MarchSetupModel model = CreateModel(marchType);
            model.TargetMarchId = targetMarchId;
            model.TargetCoordinates = _marchSystem.GetMarchPosition(targetMarchId);
            SetupMarch(model);
        }

        /// <summary>
        /// A rally first picks its duration (the rally dialog, which comes back here in the Init
        /// state); a scout needs no units and goes through the scout dialog; every other march
        /// picks its units on the setup screen.
        /// </summary>
        public void SetupMarch(MarchSetupModel model)
        {
            if (model.State == MarchSetupState.Create && model.MarchType == MarchType.MarchRallyPlayerBase)
            {
                EventsManager.SendEvent(new OpenDialog().Set(_setupRallyDialog.AssetName, new MarchSetupDialogParameters().Set(model)));
            }
            else if (model.MarchType == MarchType.Scout || model.MarchType == MarchType.MarchScout)
            {
                EventsManager.SendEvent(new OpenDialog().Set(_setupScoutDialog.AssetName, new MarchSetupDialogParameters().Set(model)));
            }
            else
            {
                EventsManager.SendEvent(new OpenScreen().Set(_marchSetupScreen.AssetName, new MarchSetupScreenParameters().Set(model)));
            }
        }

        public void ValidateMarch(MarchSetupModel model, Action<ValidateResult> result)
        {
            _validator.Validate(model, result);
        }

        public void SendMarch(MarchSetupModel model)
        {
            EventsManager.SendEvent(new SendMarchEvent(model));
        }

        private MarchSetupModel CreateModel(MarchType marchType)
        {
            return new MarchSetupModel
            {
                State = MarchSetupState.Init,
                MarchType = marchType,
                OwningBasePosition = Systems.Get<WorldMapSystem>().GetOwningBasePosition(),
                Aggressive = _marchSystem.IsMarchAggressive(marchType)
            };
        }
    }
}
