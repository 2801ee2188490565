/*
 * Five-star rating row where clicking a star restyles the row and reports the count.
 * InitializeData binds star N's action to OnStarClicked(N) before spawning, so each button is
 * built with its action already set. OnStarClicked gives the selected style to the stars up to the
 * clicked one and the unselected style to the rest. It reapplies each button's parameters and then
 * passes the count to the model's OnClickedStar callback.
 */
using System;
using UnityEngine;
using ElroRia.Millenium.Commons;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class RateUsDialogContent : Widget<RateUsDialogContentParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Star1;
        
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Star2;
        
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Star3;
        
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Star4;
        
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Star5;

        /// <summary>
        /// Style for stars at or below the clicked count.
        /// </summary>
        [SerializeField]
        private ButtonStyleConfig _selectedStart;
        
        /// <summary>
        /// Style for stars above the clicked count.
        /// </summary>
        [SerializeField]
        private ButtonStyleConfig _unselectedStart;

        protected override IPromise InitializeData()
        {
            Star1.Parameters.Action = () => OnStarClicked(1);
            Star2.Parameters.Action = () => OnStarClicked(2);
            Star3.Parameters.Action = () => OnStarClicked(3);
            Star4.Parameters.Action = () => OnStarClicked(4);
            Star5.Parameters.Action = () => OnStarClicked(5);

            return Promise.All(SpawnContentInLayout(Star1, Star1.Parameters), 
                SpawnContentInLayout(Star2, Star2.Parameters),
                SpawnContentInLayout(Star3, Star3.Parameters), 
                SpawnContentInLayout(Star4, Star4.Parameters),
                SpawnContentInLayout(Star5, Star5.Parameters));
        }

        /// <summary>
        /// Example: with starCount 3, Star1 to Star3 get the selected style and Star4 and Star5 the
        /// unselected one. Each button then receives its updated slot parameters through
        /// ApplyParameters.
        /// </summary>
        private void OnStarClicked(int starCount)
        {
            var expandingButtonStar1 = Star1.As<ExpandingButton>();
            var expandingButtonStar2 = Star2.As<ExpandingButton>();
            var expandingButtonStar3 = Star3.As<ExpandingButton>();
            var expandingButtonStar4 = Star4.As<ExpandingButton>();
            var expandingButtonStar5 = Star5.As<ExpandingButton>();
            
            Star1.Parameters.Style = starCount >= 1 ? _selectedStart : _unselectedStart;
            expandingButtonStar1.ApplyParameters(Star1.Parameters);
            
            Star2.Parameters.Style = starCount >= 2 ? _selectedStart : _unselectedStart;
            expandingButtonStar2.ApplyParameters(Star2.Parameters);
            
            Star3.Parameters.Style = starCount >= 3 ? _selectedStart : _unselectedStart;
            expandingButtonStar3.ApplyParameters(Star3.Parameters);
            
            Star4.Parameters.Style = starCount >= 4 ? _selectedStart : _unselectedStart;
            expandingButtonStar4.ApplyParameters(Star4.Parameters);
            
            Star5.Parameters.Style = starCount >= 5 ? _selectedStart : _unselectedStart;
            expandingButtonStar5.ApplyParameters(Star5.Parameters);

            // Hands the count to whoever built the parameters; RateUsDialogWidget stores it for
            // confirmation.
            Model.OnClickedStar.Invoke(starCount);
        }
    }
}
