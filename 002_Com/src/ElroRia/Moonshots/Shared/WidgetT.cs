namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// A widget with a typed model. A model of another type (or none) gives a new T, so a widget
    /// always has a model to read.
    /// </summary>
    public class Widget<T> : Widget where T : IWidgetModel, new()
    {
        public T Model { get; protected set; }

        protected override void SetModel(object model)
        {
            Model = model is T typedModel ? typedModel : new T();
        }

        /// <summary>
        /// Shows the parameters; the model stays (a button keeps its action). Widgets override it.
        /// </summary>
        public virtual void ApplyParameters(T parameters)
        {
        }
    }
}
