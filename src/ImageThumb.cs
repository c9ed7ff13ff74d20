/*
 * Templated WPF control that shows an image and lets the user drag out a rectangle on a canvas in
 * its template, while tracking whether the control is selected. OnApplyTemplate hooks the
 * template's mouse events. A left press on the canvas starts a drawing when ROI drawing is on and
 * no rectangle with two non-zero sides exists, mouse moves update the end point and size, and the
 * release stops it. Changing either endpoint recomputes DrawWidth and DrawHeight, and toggling
 * CanDraw or IsSelectedDrawROI resets them to zero.
 */
using ImageThumControl.Common;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ImageThumControl
{
    public class ImageThumb : Control, INotifyPropertyChanged
    {
        #region Property
        /*图片*/
        public static readonly DependencyProperty ImageSourProperty = DependencyProperty.Register("ImageSour", typeof(ImageSource), typeof(ImageThumb));//DependencyProperty依赖属性
        public ImageSource ImageSour
        {
            get { return (ImageSource)GetValue(ImageSourProperty); } //通过ImageSourProperty属性名来获取或设定ImageSour的属性值
            set { SetValue(ImageSourProperty, value); }
        }

       
        /*绘制矩形开始位置*/
        public static readonly DependencyProperty DrawStartPosProperty = DependencyProperty.Register("DrawStartPos", typeof(Point), typeof(ImageThumb),new PropertyMetadata(new Point(0,0),new PropertyChangedCallback(OnPointChanged)));//DependencyProperty依赖属性
        /// <summary>
        /// Every change runs OnPointChanged, so moving either endpoint recomputes the rectangle's
        /// size at once.
        /// </summary>
        public Point DrawStartPos
        {
            get { return (Point)GetValue(DrawStartPosProperty); } //通过DrawStartPosProperty属性名来获取或设定DrawStartPos的属性值
            set { SetValue(DrawStartPosProperty, value); }
        }

        /*绘制矩形结束位置*/
        public static readonly DependencyProperty DrawEndPosProperty = DependencyProperty.Register("DrawEndPos", typeof(Point), typeof(ImageThumb), new PropertyMetadata(new Point(0,0),new PropertyChangedCallback(OnPointChanged)));//DependencyProperty依赖属性
        public Point DrawEndPos
        {
            get { return (Point)GetValue(DrawEndPosProperty); } //通过DrawEndPosProperty属性名来获取或设定DrawEndPos的属性值
            set { SetValue(DrawEndPosProperty, value); }
        }

        /*当控制绘制的点的变化的时候，重新计算矩形集的长宽*/
        private static void OnPointChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
            ImageThumb control = d as ImageThumb;
            if(control!=null)
            {
                // Invoke runs the update synchronously on the application dispatcher, and it needs
                // Application.Current to exist.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // Size is end minus start, so it goes negative when dragging up or left: start
                    // (10,20) with end (60,50) gives 50 by 30, while end (0,0) gives -10 by -20.
                    control.DrawWidth = control.DrawEndPos.X - control.DrawStartPos.X;
                    control.DrawHeight = control.DrawEndPos.Y - control.DrawStartPos.Y;
                }));
            }
        }

        /*是否选中绘制ROI*/
        public static readonly DependencyProperty IsSelectedDrawROIProperty = DependencyProperty.Register("IsSelectedDrawROI", typeof(bool), typeof(ImageThumb), new FrameworkPropertyMetadata(false,OnCanDrawChanged));//DependencyProperty依赖属性
        /// <summary>
        /// Gates drawing: canvas presses start or end a rectangle only while this is true.
        /// </summary>
        public bool IsSelectedDrawROI
        {
            get { return (bool)GetValue(IsSelectedDrawROIProperty); } //通过IsSelectedDrawROIProperty属性名来获取或设定IsSelectedDrawROI的属性值
            set { SetValue(IsSelectedDrawROIProperty, value); }
        }

        public static readonly DependencyProperty X_TransformProperty = DependencyProperty.Register("X_Transform", typeof(double), typeof(ImageThumb));//DependencyProperty依赖属性
        public double X_Transform
        {
            get { return (double)GetValue(X_TransformProperty); } //通过X_TransformProperty属性名来获取或设定X_Transform的属性值
            set { SetValue(X_TransformProperty, value); }
        }

        public static readonly DependencyProperty Y_TransformProperty = DependencyProperty.Register("Y_Transform", typeof(double), typeof(ImageThumb));//DependencyProperty依赖属性
        public double Y_Transform
        {
            get { return (double)GetValue(Y_TransformProperty); } //通过Y_TransformProperty属性名来获取或设定Y_Transform的属性值
            set { SetValue(Y_TransformProperty, value); }
        }

        private bool _IsChecked = false;
        public bool IsChecked
        {
            get { return _IsChecked; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged, and
            // CallerMemberName supplies "IsChecked" as the name.
            set { _IsChecked = value; CallBack();}
        }

        private double _drawWidth = 0;
        public double DrawWidth
        {
            // Written by OnPointChanged, OnCanDrawChanged and CanvasMouseMove; a zero here is what
            // CanvasMouseLeftButtonClick reads as no rectangle yet.
            get { return _drawWidth; }set { _drawWidth = value; CallBack(); }
        }

        private double _drawHeight = 0;
        public double DrawHeight
        {
            get { return _drawHeight; }set { _drawHeight = value; CallBack(); }
        }

        /// <summary>
        /// Shares OnCanDrawChanged with IsSelectedDrawROI; the callback runs only when the value
        /// actually changes, so setting false again keeps the current size.
        /// </summary>
        public static readonly DependencyProperty CanDrawProperty = DependencyProperty.Register("CanDraw", typeof(bool), typeof(ImageThumb), new PropertyMetadata(false,new PropertyChangedCallback(OnCanDrawChanged)));
        public bool CanDraw
        {
            get { return (bool)GetValue(CanDrawProperty); }
            set { SetValue(CanDrawProperty, value); }
        }

        /*当绘制功能状态变化，将绘制的长宽值赋值为0*/
        private static void OnCanDrawChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Any change, on or off, clears the size.
            ImageThumb control = d as ImageThumb;
            if (control != null)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // Zeroing both sides means the next canvas press with drawing on starts a
                    // fresh rectangle instead of only deselecting.
                    control.DrawWidth = 0;
                    control.DrawHeight = 0;
                }));
            }
        }
        /// <summary>
        /// Set by a canvas press that starts a drawing and cleared on release or on a click on the
        /// item; CanvasMouseMove acts only while it is true.
        /// </summary>
        private bool _IsDrawing = false;
        #endregion 

        public DelegateCommand Command_ControlMouseLeftClicked
        {
            get;
            private set;
        }
        private void Command_ControlMouseLeftClickedExecuted(object obj)
        {
            IsChecked = true;
        }
        private bool Command_ControlMouseLeftClickedCanExecuted(object obj)
        {
            return !IsChecked;
        }
        /// <summary>
        /// Mirror of the control command: it clears IsChecked, and since the two predicates are
        /// IsChecked and its negation, exactly one command is executable at a time.
        /// </summary>
        public DelegateCommand Command_CanvasMouseLeftClicked
        {
            get;
            private set;
        }
        private void Command_CanvasMouseLeftClickedExecuted(object obj)
        {
            IsChecked = false;
        }
        private bool Command_CanvasMouseLeftClickedCanExecuted(object obj)
        {
            return IsChecked;
        }
        public ImageThumb()
        {
            Command_ControlMouseLeftClicked = new DelegateCommand(new Action<object>(Command_ControlMouseLeftClickedExecuted), new Predicate<object>(Command_ControlMouseLeftClickedCanExecuted));
            Command_CanvasMouseLeftClicked = new DelegateCommand(new Action<object>(Command_CanvasMouseLeftClickedExecuted), new Predicate<object>(Command_CanvasMouseLeftClickedCanExecuted));
        }

        static ImageThumb()
        {
            //指明这个控件的呈现使用的默认样式，不指明类型，会使用当前确切类型
            //默认找到的样式是 Themes/Generic.xaml, 加载键实际上是元数据类型 typeof(ImageThumb)
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageThumb), new FrameworkPropertyMetadata(typeof(ImageThumb)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void CallBack([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /*鼠标操作*/
        /// <summary>
        /// 鼠标左键点击控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ControlMouseLeftButtonClick(object sender, MouseButtonEventArgs e)
        {
            // Wired to MouseDown of the DesignerItem part, so a press of any mouse button selects
            // the control; marking the event handled keeps bubbling handlers further up from
            // acting on the same press.
            IsChecked = true;
            e.Handled = true;
            _IsDrawing = false;
        }

        /// <summary>
        /// 鼠标左键点击Canvas
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CanvasMouseLeftButtonClick(object sender, MouseButtonEventArgs e)
        {
            // A rectangle with both sides non-zero already exists, so a canvas click only
            // deselects it. If either side is 0 there is no rectangle, so a new drawing starts.
            if (IsSelectedDrawROI && (DrawWidth != 0) && (DrawHeight != 0))
            {
                // Example: with drawing on and a 50 by 30 rectangle, a canvas press clears the
                // selection and draws nothing; once the size has been reset to 0 by 0, the same
                // press starts a drawing.
                if (IsChecked) IsChecked = false;
                e.Handled = true;
                _IsDrawing = false;
            }
            else if(IsSelectedDrawROI)
            {
                // The chained assignment sets DrawEndPos first and then DrawStartPos to the same
                // point, so after both callbacks the size is 0 by 0; the sender cast holds because
                // only the template canvas is wired to this handler.
                DrawStartPos =DrawEndPos= e.GetPosition((Canvas)sender);
                _IsDrawing = true;
            }
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CanvasMouseMove(object sender, MouseEventArgs e)
        {
            if (_IsDrawing)
            {
                // Example: a drawing started at (10,10) and moved to (40,25) gives a 30 by 15
                // rectangle, and the size follows the cursor on every move until release.
                DrawEndPos = e.GetPosition((Canvas)sender);
                DrawWidth = DrawEndPos.X - DrawStartPos.X;
                DrawHeight = DrawEndPos.Y - DrawStartPos.Y;
            }
        }

        /// <summary>
        /// 鼠标松开左键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CanvasMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Release keeps the size reached; if both sides are non-zero, the next canvas press
            // deselects rather than drawing again, until CanDraw or IsSelectedDrawROI is toggled.
            _IsDrawing = false;
        }

        /*重载OnApplyTemplate,在控件呈现的时候确定模板化控件相关变量*/
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a Canvas named canvas and a ContentControl named
            // DesignerItem; otherwise the as-cast gives null and subscribing throws a
            // NullReferenceException.
            Canvas canvas = Template.FindName("canvas", this) as Canvas;
            canvas.MouseLeftButtonDown += CanvasMouseLeftButtonClick;
            canvas.MouseMove += CanvasMouseMove;
            canvas.MouseLeftButtonUp += CanvasMouseLeftButtonUp;

            ContentControl item = Template.FindName("DesignerItem", this) as ContentControl;
            item.MouseDown += ControlMouseLeftButtonClick;

        }


    }
}
