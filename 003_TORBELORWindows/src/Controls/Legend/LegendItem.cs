using System.ComponentModel;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls.Legend
{
    /// <summary>
    /// Represents an item that is defined for a legend.
    /// </summary>
    public class LegendItem : INotifyPropertyChanged
    {
        
        
        

        private object presenter;
        
        /// <summary>
        /// Gets or sets the presenter of the legend item.
        /// </summary>
        /// <value>The presenter.</value>
        public object Presenter
        {
            get { return this.presenter; }
            set
            {
                if (this.presenter != value)
                {
                    this.presenter = value;
                    this.RaisePropertyChanged("Presenter");
                }
            }
        }

        private string title;
        
        /// <summary>
        /// Gets or sets the title that identifies the legend item.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get { return this.title; }
            set
            {
                if (this.title != value)
                {
                    this.title = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }

        private Brush markerFill;
        
        /// <summary>
        /// Gets or sets a <see cref="T:Brush" /> that specifies the interior fill of the legend item.
        /// </summary>
        /// <value>The marker fill.</value>
        public Brush MarkerFill
        {
            get
            {
                return this.markerFill;
            }
            set
            {
                if (this.markerFill != value)
                {
                    this.markerFill = value;
                    this.RaisePropertyChanged("MarkerFill");
                }
            }
        }

        private Brush markerStroke;
        /// <summary>
        /// Gets or sets a <see cref="T:Brush" />that specifies how to stroke the outline of the legend item.
        /// </summary>
        /// <value>The marker stroke.</value>
        public Brush MarkerStroke
        {
            get
            {
                return this.markerStroke;
            }
            set
            {
                if (this.markerStroke != value)
                {
                    this.markerStroke = value;
                    this.RaisePropertyChanged("MarkerStroke");
                }
            }
        }

        private Geometry markerGeometry;

        /// <summary>
        /// Gets or sets the <see cref="T:Geometry" /> that specifies the geometry of the legend item.
        /// </summary>
        /// <value>The marker geometry.</value>
        public Geometry MarkerGeometry
        {
            get
            {
                return this.markerGeometry;
            }
            set
            {
                if (this.markerGeometry != value)
                {
                    this.markerGeometry = value;
                    this.RaisePropertyChanged("MarkerGeometry");
                }
            }
        }

        private bool isHovered;

        internal const string IsHoveredPropertyName = "IsHovered";


        /// <summary>
        /// Gets or sets a value indicating whether this instance is hovered.
        /// </summary>
        /// <value><c>true</c> if this instance is hovered; otherwise, <c>false</c>.</value>
        public bool IsHovered
        {
            get { return this.isHovered; }
            set
            {
                if (this.isHovered != value)
                {
                    this.isHovered = value;
                    this.RaisePropertyChanged(LegendItem.IsHoveredPropertyName);
                }
            }
        }
        
        private string visualState = LegendItemControl.NormalVisualStateName;

        /// <summary>
        /// Gets or sets the name of the visual state.
        /// </summary>
        /// <value>The name of the visual state.</value>
        public string VisualState
        {
            get { return this.visualState; }
            internal set
            {
                if (this.visualState != value)
                {
                    this.visualState = value;
                    this.RaisePropertyChanged("VisualState");
                }
            }
        }


        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            this.RaisePropertyChanged(this.PropertyChanged, propertyName);
        }

        private void RaisePropertyChanged(PropertyChangedEventHandler handler, string propertyName)
        {
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
