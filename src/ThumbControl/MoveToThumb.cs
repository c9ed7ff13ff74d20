/*
 * Thumb that drags the control held in its DataContext around that control's parent Canvas,
 * applying each DragDelta only where the item would stay fully inside the canvas.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace ImageThumControl.ThumbControl
{
    public class MoveToThumb:Thumb
    {
        public MoveToThumb()
        {
            DragDelta += new DragDeltaEventHandler(MoveToThumb_DragDelta);
        }

        /*拖拽功能*/
        private void MoveToThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //设置拖拽范围,防止超过屏幕
            Control designerItem = this.DataContext as Control;
            if (designerItem != null)
            {
                //每移动一次,均获取其位置，并计算新的位置
                double left = Canvas.GetLeft(designerItem);
                double top = Canvas.GetTop(designerItem);
                Canvas canvas = VisualTreeHelper.GetParent(designerItem) as Canvas;
                if (canvas != null)
                {
                    // Each axis is checked on its own, and an out-of-range step is dropped, not
                    // clamped: at Left 5, a change of -10 gives -5, so the item stays at 5; an
                    // unset Left is NaN and never passes.
                    if (left + e.HorizontalChange >=0 && left + e.HorizontalChange + designerItem.ActualWidth <= canvas.ActualWidth)
                    {
                        Canvas.SetLeft(designerItem, left + e.HorizontalChange);
                    }
                    if (top + e.VerticalChange >=0 && top + e.VerticalChange + designerItem.ActualHeight <= canvas.ActualHeight)
                    {
                        Canvas.SetTop(designerItem, top + e.VerticalChange);
                    }
                    e.Handled = true;
                }
            }
        }
    }
}
