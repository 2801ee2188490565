namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Model carrying a single normalized bar value.
    /// </summary>
    public class ProgressBarParameters : WidgetParameters
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ProgressBarParameters" /> class.
        /// </summary>
        /// <param name="normalizedValue">The normalized value.</param>
        public ProgressBarParameters(float normalizedValue)
        {
            NormalizedValue = normalizedValue;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ProgressBarParameters" /> class.
        /// </summary>
        public ProgressBarParameters()
        {
            // With no argument the value starts at half, 0.5.
            NormalizedValue = .5f;
        }

        // properties
        /// <summary>
        /// Gets or sets the normalized value.
        /// </summary>
        /// <value>
        /// The normalized values.
        /// </value>
        public float NormalizedValue { get; set; }
    }
}
