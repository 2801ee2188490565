/*
 * Holds the serialized data for one assistance step: the localized message, the pose to show and a
 * reference to optional visual content. Each value is exposed read-only through the
 * IAssistanceStep properties.
 */
using System;
using ElroRia.Millenium.Scripts.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class AssistanceStep : IAssistanceStep
    {
        [SerializeField]
        private LocalizationKey _messageKey;

        [SerializeField]
        private AssistanceMessagePose _pose;

        [SerializeField]
        private AssetReference _visualContentReference;

        public LocalizationKey MessageKey
        {
            get { return _messageKey; }
        }

        public AssistanceMessagePose Pose
        {
            get { return _pose; }
        }

        public AssetReference VisualContentReference
        {
            get { return _visualContentReference; }
        }
    }
}
