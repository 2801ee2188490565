/*
 * Builds a navigable debug menu from events. AddDebugToolsButton and AddDebugToolsLabel events
 * store buttons and labels at slash-separated paths in a tree of DebugToolsSection objects rooted
 * at _rootSection, creating missing sections from a pool. An ActivateDebugToolsSection event
 * recycles the pooled widgets of the shown section, moves the target section under the active
 * container and fills it with one button per child section and one widget per stored element.
 * Section buttons send that same event with their full path, so navigation runs through the event
 * system. Open shows the menu and, on its first call, activates the root by sending an empty path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
	public class DebugTool : MoonshotsMonoBehaviour
	{
		 [Serializable]
		 public class Container
		 {
			 public GameObject DebugTools;
			 public GameObject ActiveSection;
			 public GameObject InactiveSection;
		 }

		 /// <summary>
		 /// Pooled templates; the Display methods and RefreshPathStructure expect them to carry
		 /// DebugToolsSection, DebugToolsButton and DebugToolsLabel components.
		 /// </summary>
		 [Serializable]
		 public class Prefab
		 {
			 public GameObject Section;
			 public GameObject Button;
			 public GameObject Label;
		 }

		 /// <summary>
		 /// Normal buttons use ButtonNormalTextColor; section buttons and label values use
		 /// ButtonSectionTextColor.
		 /// </summary>
		 [Serializable]
		 public class Style
		 {
			 public Color ButtonNormalTextColor;
			 public Color ButtonSectionTextColor;
		 }

		/// <summary>
		/// With this separator, "Game/Cheats/Add Gold" places Add Gold in section Cheats under
		/// section Game.
		/// </summary>
		public const char SECTION_SEPARATOR = '/';

		[SerializeField] private GameObject _debugToolsContainer;
		[SerializeField] private GameObject _activeSectionContainer;
		[SerializeField] private GameObject _inactiveSectionContainer;
		[SerializeField] private DebugToolsSection _rootSection;
		/// <summary>
		/// Section currently parented to the active container; it starts as the root and is swapped
		/// by OnActivateSection.
		/// </summary>
		private DebugToolsSection _currentSection;

		[SerializeField]
		private Prefab _prefabs;
		[SerializeField]
		private Style _styles;

		/// <summary>
		/// Makes Open populate the root only once; later opens show whichever section was last
		/// active.
		/// </summary>
		private bool _firstOpen = true;

		private void Awake()
		{
			//Create DebugTools Sections and Elements pool
			ExtensionMethodsPoolManager.CreatePool(_prefabs.Section, 20, true);
			// The pools are created before the handlers are registered, since those handlers draw
			// objects from them.
			ExtensionMethodsPoolManager.CreatePool(_prefabs.Button, 20, true);
			ExtensionMethodsPoolManager.CreatePool(_prefabs.Label, 20, true);

            _currentSection = _rootSection;

			RegisterEvents();

            // The true flag also finds a Console on an inactive child.
            Console _newlyGeneratedConsole = GetComponentInChildren<Console>(true);
            if (_newlyGeneratedConsole)
            {
                _newlyGeneratedConsole.Initialize();
            }
        }

		/// <summary>
		/// The new button is only stored; it appears the next time its section is activated.
		/// </summary>
		private void OnCreateNewElement( AddDebugToolsButton eventData )
		{
			//We need to refresh structure because the path can have changed in the meantime
			RefreshPathStructure(eventData.Path, out DebugToolsSection sectionCursor, out string elementName);

			//Create DebugTools element
			sectionCursor.Elements.Add(new DebugToolsSection.Button(elementName, eventData.OnClick));
		}

		/// <summary>
		/// The Text constructor assigns its updater into eventData.SetText. The wrapper that
		/// AddDebugToolsLabel.Set handed the sender forwards through that field, so sender calls
		/// update the stored value.
		/// </summary>
		private void OnAddLabel( AddDebugToolsLabel eventData )
		{
			//We need to refresh structure because the path can have changed in the meantime
			RefreshPathStructure(eventData.Path, out DebugToolsSection sectionCursor, out string elementName);

			//Create DebugTools element
			DebugToolsSection.Text element = new DebugToolsSection.Text(elementName, eventData.Text, ref eventData.SetText);
			sectionCursor.Elements.Add(element);
		}

		/// <summary>
		/// Walks every path segment except the last from the root, matching child sections by
		/// GameObject name and creating missing ones. The last segment comes back as the element
		/// name. For "A/B/Go" it ensures sections A and A/B and returns Go; a path without a
		/// separator puts the element in the root.
		/// </summary>
		private void RefreshPathStructure( string elementPath, out DebugToolsSection sectionCursor, out string elementName )
		{
			sectionCursor = _rootSection;
			var path = new List<string>(elementPath.Split(SECTION_SEPARATOR));

			elementName = path[path.Count - 1];

			for (int i = 0; i < path.Count - 1; i++)
			{
				// CompareTo is culture-sensitive, whereas OnActivateSection matches names with an
				// ordinal comparison.
				int existingSectionIndex = sectionCursor.Sections.FindIndex(s => s.name.CompareTo(path[i]) == 0);
				if (existingSectionIndex < 0)
				{
					//If the section doesn't already exist we create it
					GameObject sectionGameObject = _prefabs.Section.GetPoolObject();
					DebugToolsSection section = sectionGameObject.GetComponent<DebugToolsSection>();

					// New sections stay under the inactive container until they are activated.
					section.transform.SetParent(_inactiveSectionContainer.transform);
					section.transform.localScale = Vector3.one;

					//Name of the gameobject is the element name
					section.name = path[i];

					sectionCursor.Sections.Add(section);
					sectionCursor = section;
				}
				else
				{
					sectionCursor = sectionCursor.Sections[existingSectionIndex];
				}
			}
		}

		private void OnActivateSection( ActivateDebugToolsSection eventData )
		{
			DebugToolsButton[] buttons = _currentSection.GetComponentsInChildren<DebugToolsButton>();

			//To prevent extra onclick, we remove them before recycling
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Button.onClick.RemoveAllListeners();
				buttons[i].gameObject.Recycle();
			}

			//remove actives labels
			DebugToolsLabel[] labels = _currentSection.GetComponentsInChildren<DebugToolsLabel>();
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].gameObject.Recycle();
			}

			var path = new List<string>(eventData.Path.Split(SECTION_SEPARATOR));
			// Dropping empty segments lets an empty path, or one with a leading or doubled
			// separator, resolve to the root.
			path.RemoveAll(element => element.Length == 0);

			var currentSection = _rootSection;
			for (int index = 0; index < path.Count; index++)
			{
				var elementToSearch = path[index];
				// Each segment must name an existing child: FindIndex returns -1 for an unknown
				// name and the indexer then throws.
				var nextSectionIndex =
				           currentSection.Sections.FindIndex(s => string.Compare(s.name, elementToSearch, StringComparison.Ordinal) == 0);
				currentSection = currentSection.Sections[nextSectionIndex];
			}

			//Switch current section
			_currentSection.transform.SetParent(_inactiveSectionContainer.transform);
			_currentSection = currentSection;
			// Passing false keeps the section's local layout values when it moves under the active
			// container.
			currentSection.transform.SetParent(_activeSectionContainer.transform, false);

			//Add buttons to the current section
			for (int i = 0; i < currentSection.Sections.Count; i++)
			{
				// Child sections are listed first, then elements, each in insertion order.
				DisplaySectionButton(currentSection, currentSection.Sections[i].name, path);
			}

			//Add elements to the current section
			for (int i = 0; i < currentSection.Elements.Count; i++)
			{
				DebugToolsSection.Element element = currentSection.Elements[i];
				// These are exact type checks, so an element of any other subclass is not
				// displayed.
				if (element.GetType() == typeof(DebugToolsSection.Button))
				{
					DebugToolsSection.Button deleg = (DebugToolsSection.Button) element;
					DisplayButton(currentSection, element.Name, path, deleg.OnClick);
				}
				else if (element.GetType() == typeof(DebugToolsSection.Text))
				{
					DebugToolsSection.Text labelElement = (DebugToolsSection.Text) element;
					// Passing SetText by ref lets the label install its own setter in the stored
					// element, so later updates reach the visible widget.
					DisplayText(currentSection, path, element.Name, labelElement.Value, ref labelElement.SetText);
				}
			}
		}

		/// <summary>
		/// Joins the current path and the child name: path [A] with name B gives "A/B", while at
		/// the root it gives just "B".
		/// </summary>
		private void DisplaySectionButton( Component section, string elementName, List<string> path )
		{
			GameObject buttonGameObject = _prefabs.Button.GetPoolObject();
			DebugToolsButton button = buttonGameObject.GetComponent<DebugToolsButton>();

			//Position button
			button.transform.SetParent(section.transform);
			// Last-sibling placement makes the on-screen order follow the loops in
			// OnActivateSection.
			button.transform.SetAsLastSibling();
			button.transform.localScale = Vector3.one;

			//Initialize button
			button.name = elementName;
			// The trailing "..." marks buttons that open a section.
			button.Text.text = elementName + "...";
			button.SectionButton = true;
			button.Text.color = _styles.ButtonSectionTextColor;

			//the onclick command is simply an event to activate the section change
			var pathString = string.Join(SECTION_SEPARATOR.ToString(), path.ToArray());
			pathString += pathString.Length == 0 ? string.Empty : SECTION_SEPARATOR.ToString();
			pathString += elementName;
			// The click sends the event instead of switching directly, so OnActivateSection clears
			// this button's listeners before the next section is built.
			button.Button.onClick.AddListener(() => EventsManager.SendEvent(new ActivateDebugToolsSection().Set(pathString)));
		}
		
		private void DisplayText( Component section, List<string> path, string elementName, string value, ref Action<string> setText )
		{
			GameObject buttonGameObject = _prefabs.Label.GetPoolObject();
			DebugToolsLabel label = buttonGameObject.GetComponent<DebugToolsLabel>();

			//Position label
			label.transform.SetParent(section.transform);
			label.transform.SetAsLastSibling();
			label.transform.localScale = Vector3.one;

			//Initialize label
			label.name = elementName;
			label.Label.text = elementName + " :";
			label.Value.color = _styles.ButtonSectionTextColor;
			var pathString = string.Join(SECTION_SEPARATOR.ToString(), path.ToArray());
			pathString += pathString.Length == 0 ? string.Empty : SECTION_SEPARATOR.ToString();
			pathString += elementName;
			label.Value.text = value;
			// Init overwrites setText with this label's setter, replacing whichever label the
			// element was last shown on.
			label.Init(ref setText);
		}

		private void DisplayButton( Component section, string buttonName, List<string> path, Action onClick )
		{
			GameObject buttonGameObject = _prefabs.Button.GetPoolObject();
			DebugToolsButton button = buttonGameObject.GetComponent<DebugToolsButton>();

			//Position button
			button.transform.SetParent(section.transform);
			button.transform.SetAsLastSibling();
			button.transform.localScale = Vector3.one;

			//Initialize button
			button.name = buttonName;
			button.Text.text = buttonName;
			button.SectionButton = false;
			button.Text.color = _styles.ButtonNormalTextColor;

			//the onclick command invokes the element's action
			var pathString = string.Join(SECTION_SEPARATOR.ToString(), path.ToArray());
			pathString += pathString.Length == 0 ? string.Empty : SECTION_SEPARATOR.ToString();
			pathString += buttonName;
			// The stored Action is read at click time; a null onClick throws only when the button
			// is pressed.
			button.Button.onClick.AddListener(() => onClick.Invoke());
		}

		/// <summary>
		/// ContextMenu makes these callable from the component's menu in the inspector.
		/// </summary>
		[ContextMenu("Close Debug")]
		private void Close()
		{
			_debugToolsContainer.SetActive(false);
		}

		/// <summary>
		/// The event overloads forward to the parameterless methods, so events and the context menu
		/// share one path.
		/// </summary>
		private void Close( CloseDebugTools eventData )
		{
			Close();
		}

		[ContextMenu("Open Debug")]
		public void Open()
		{
			_debugToolsContainer.SetActive(true);
			if (_firstOpen)
			{
				EventsManager.SendEvent(new ActivateDebugToolsSection().Set(string.Empty));
				_firstOpen = false;
			}
		}

		private void Open( OpenDebugTools eventData )
		{
			Open();
		}

		private void RegisterEvents()
		{
			// Keep this list in step with RemoveEvents, which OnDestroy calls.
			EventsManager.AddListener<CloseDebugTools>(Close);
			EventsManager.AddListener<OpenDebugTools>(Open);
			EventsManager.AddListener<AddDebugToolsButton>(OnCreateNewElement);
			EventsManager.AddListener<AddDebugToolsLabel>(OnAddLabel);
			EventsManager.AddListener<ActivateDebugToolsSection>(OnActivateSection);
		}

		private void RemoveEvents()
		{
			EventsManager.RemoveListener<CloseDebugTools>(Close);
			EventsManager.RemoveListener<OpenDebugTools>(Open);
			EventsManager.RemoveListener<AddDebugToolsButton>(OnCreateNewElement);
			EventsManager.RemoveListener<AddDebugToolsLabel>(OnAddLabel);
			EventsManager.RemoveListener<ActivateDebugToolsSection>(OnActivateSection);
		}

		private void OnDestroy()
		{
			RemoveEvents();
		}
	}
}
