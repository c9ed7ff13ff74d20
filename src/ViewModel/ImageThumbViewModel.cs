/*
 * View model with notifying IsChecked, DrawRectWidth and DrawRectHeight properties plus one
 * command. Each setter stores its value and raises PropertyChanged through CallBack, which names
 * the calling property.
 */
using ImageThumControl.Common;
using System;
using System.ComponentModel;

namespace ImageThumControl.ViewModel
{
    public class ImageThumbViewModel:INotifyPropertyChanged
    {
        #region property
        private bool _IsChecked = false;
        public bool IsChecked
        {
            get { return _IsChecked; }
            // Raises PropertyChanged on every assignment, even when the value does not change, so
            // bound views refresh each time.
            set { _IsChecked = value; CallBack(); }
        }

        private double _drawRectWidth = 0;
        public double DrawRectWidth
        {
            get { return _drawRectWidth; }
            set { _drawRectWidth = value; CallBack(); }
        }

        private double _drawRectHeight = 0;
        public double DrawRectHeight
        {
            get { return _drawRectHeight; }
            set { _drawRectHeight = value; CallBack(); }
        }
        #endregion property

        #region Command
        public DelegateCommand Command_ControlMouseLeftClicked
        {
            get;
            private set;
        }
        /// <summary>
        /// Executing the command changes no state.
        /// </summary>
        private void Command_ControlMouseLeftClickedExecuted(object obj)
        {
        }
        #endregion

        #region Construction
        public ImageThumbViewModel()
        {
            Command_ControlMouseLeftClicked = new DelegateCommand(new Action<object>(Command_ControlMouseLeftClickedExecuted),null);
        }
        #endregion 

        #region Function
        public event PropertyChangedEventHandler PropertyChanged;
        public void CallBack([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
