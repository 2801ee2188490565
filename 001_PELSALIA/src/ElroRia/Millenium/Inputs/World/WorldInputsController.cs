/*
 * Arbitrates world input. EnableWorldInputsEvent and DisableWorldInputsEvent requests become
 * ReleaseToken and UseToken calls on the TokenToggle base. Its OnFirstTokenUsed and
 * OnLastTokenReleased overrides broadcast WorldInputsDisabledEvent and WorldInputsEnabledEvent,
 * which WorldInputController subclasses act on. Opening and closing debug tools sends those same
 * requests, so they go through the same token handling. Listeners live from Start until OnDestroy.
 */
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Utils;

namespace ElroRia.Millenium.Inputs.World
{
    public class WorldInputsController : TokenToggle
    {
        private void Start()
        {
            AddEventListeners();
        }

        protected override void OnLastTokenReleased()
        {
            EventsManager.SendEvent<WorldInputsEnabledEvent>();
        }

        protected override void OnFirstTokenUsed()
        {
            EventsManager.SendEvent<WorldInputsDisabledEvent>();
        }

        private void OnEnableWorldInputsEvent(EnableWorldInputsEvent eventData)
        {
            ReleaseToken();
        }

        private void OnDisableWorldInputsEvent(DisableWorldInputsEvent eventData)
        {
            UseToken();
        }

        private static void OnDebugToolsOpen(OpenDebugTools eventData)
        {
            // Being static, this handler cannot call UseToken itself; it sends the request event,
            // which OnDisableWorldInputsEvent receives and turns into UseToken.
            EventsManager.SendEvent<DisableWorldInputsEvent>();
        }

        private static void OnDebugToolsClose(CloseDebugTools eventData)
        {
            // Likewise routed through the request event, so closing debug tools ends in
            // ReleaseToken.
            EventsManager.SendEvent<EnableWorldInputsEvent>();
        }

        private void AddEventListeners()
        {
            EventsManager.AddListener<EnableWorldInputsEvent>(OnEnableWorldInputsEvent);
            EventsManager.AddListener<DisableWorldInputsEvent>(OnDisableWorldInputsEvent);
            EventsManager.AddListener<OpenDebugTools>(OnDebugToolsOpen);
            EventsManager.AddListener<CloseDebugTools>(OnDebugToolsClose);
        }

        private void RemoveEventListeners()
        {
            EventsManager.RemoveListener<EnableWorldInputsEvent>(OnEnableWorldInputsEvent);
            EventsManager.RemoveListener<DisableWorldInputsEvent>(OnDisableWorldInputsEvent);
            EventsManager.RemoveListener<OpenDebugTools>(OnDebugToolsOpen);
            EventsManager.RemoveListener<CloseDebugTools>(OnDebugToolsClose);
        }

        private void OnDestroy()
        {
            RemoveEventListeners();
        }
    }
}
