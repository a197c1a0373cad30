namespace SeltaTro.DataControls
{
    /// <summary>
    /// Carries the clicked navigator button type. Handled starts false until a handler sets it.
    /// </summary>
    public class NavigatorButtonClickedArgs
    {
        public NavigatorButtonClickedArgs()
        {
            Handled = false;
        }
        /// <summary>
        /// Gets or sets the type of the navigator button
        /// </summary>
        public DatabaseNavigator.NavigatorButton ButtonType { get; set; }

        /// <summary>
        /// <value>true</value> indicates that the button click was handled.
        /// </summary>
        public bool Handled { get; set; }
    }
}
