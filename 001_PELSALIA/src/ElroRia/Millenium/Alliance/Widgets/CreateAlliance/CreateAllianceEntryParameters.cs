/*
 * Carries the shared validator and a title to each create-alliance entry widget; the entries shown
 * here read and write that one validator through Model.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets.CreateAlliance
{
	public class CreateAllianceEntryParameters : WidgetParameters
	{
		public string Title { get; private set; }
		public CreateAllianceValidator CreateAllianceValidator { get; private set; }

		public Action<bool, bool> OnDescriptionChanged { get; private set; }

		/// <summary>
		/// The description callback is optional and defaults to null.
		/// </summary>
		public CreateAllianceEntryParameters(CreateAllianceValidator createAllianceValidator, string title, Action<bool, bool> onDescriptionChanged = null)
		{
			CreateAllianceValidator = createAllianceValidator;
			OnDescriptionChanged = onDescriptionChanged;
			Title = title;
		}

		public CreateAllianceEntryParameters(CreateAllianceValidator createAllianceValidator)
		{
			CreateAllianceValidator = createAllianceValidator;
		}

		/// <summary>
		/// Leaves the validator null, so it only suits widgets that never read
		/// Model.CreateAllianceValidator.
		/// </summary>
		public CreateAllianceEntryParameters() 
		{
			Title = string.Empty;
		}
	}
}
