/*
 * Counts token holders so subclasses react only to transitions: the first UseToken calls
 * OnFirstTokenUsed, and the release that brings the count back to zero calls OnLastTokenReleased.
 */
using UnityEngine;

namespace ElroRia.Millenium.Utils
{
    public class TokenToggle : MonoBehaviour
    {
        private int _tokenCount;

        protected virtual void OnLastTokenReleased()
        {

        }

        protected virtual void OnFirstTokenUsed()
        {

        }

        protected void ReleaseToken()
        {
            _tokenCount--;
            // Extra releases push the count below zero and fire nothing.
            if (_tokenCount == 0)
            {
                OnLastTokenReleased();
            }
        }

        protected void UseToken()
        {
            _tokenCount++;
            if (_tokenCount == 1)
            {
                OnFirstTokenUsed();
            }
        }
    }
}
