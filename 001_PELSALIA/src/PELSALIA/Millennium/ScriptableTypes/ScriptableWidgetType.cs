/*
 * An asset that stores a widget type as a type-name string and resolves it with Type.GetType on
 * each call. The asset counts as valid only when the string is set and resolves to a type.
 */
using System;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.ScriptableTypes
{
    [CreateAssetMenu(menuName = ("ScriptableObjects/ScriptableTypes/ScriptableWidgetType"))]
	public class ScriptableWidgetType : ScriptableObject, IValidateAssetCallbackReceiver, IHasSerializedType
	{
		[SerializeField]
		[TypeAttribute(typeof(Widget), new string[] { })]
		private string _widgetType;

		public Type GetWidgetType()
		{
			// Type.GetType returns null for a name it cannot find, and throws for a null name.
			return Type.GetType(_widgetType);
		}

		public Type GetSerializedType()
		{
			return GetWidgetType();
		}

		public bool IsAssetValid()
		{
			// The null check runs first, so Type.GetType is never given null.
			return _widgetType != null && GetWidgetType() != null;
		}
	}
}
