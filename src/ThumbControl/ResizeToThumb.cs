/*
 * Thumb that resizes the control held in its DataContext inside that control's parent Canvas,
 * choosing the edge to move from its own VerticalAlignment and HorizontalAlignment; Center and
 * Stretch leave that axis unchanged. Top and Left handles shift the Canvas position and shrink the
 * size by the same amount, so the opposite edge stays put. Bottom and Right handles change only
 * the size.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace ImageThumControl.ThumbControl
{
    public class ResizeToThumb:Thumb
    {
        public ResizeToThumb()
        {
            DragDelta += new DragDeltaEventHandler(ResizeToThumb_DragDelta);
        }

        /*拖拽功能*/
        private void ResizeToThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //重置拖拽大小
            Control designerItem = this.DataContext as Control;
            if (designerItem != null)
            {
                Canvas canvas = VisualTreeHelper.GetParent(designerItem) as Canvas;
                if (canvas != null)
                {
                    //垂直对齐
                    double deltaVertical;
                    switch (VerticalAlignment)
                    {
                        //低端
                        case VerticalAlignment.Bottom:
                            // Shrinking is capped at ActualHeight minus MinHeight: with 60 and 20,
                            // dragging up 50 gives min(50, 40) = 40, leaving 20; dragging down 10
                            // gives -10, so Height grows by 10 if the new bottom stays inside the
                            // canvas.
                            deltaVertical = Math.Min(-e.VerticalChange, designerItem.ActualHeight - designerItem.MinHeight);
                            // Height must have been set explicitly, because its default NaN makes
                            // this comparison false and no resize happens.
                            if (designerItem.Height - deltaVertical > 0 && designerItem.ActualHeight - deltaVertical + Canvas.GetTop(designerItem) < canvas.ActualHeight)
                            {
                                designerItem.Height -= deltaVertical;
                            }
                            break;
                        //顶端
                        case VerticalAlignment.Top:
                            deltaVertical = Math.Min(e.VerticalChange, designerItem.ActualHeight - designerItem.MinHeight);
                            // Top must stay above zero after the shift; a step that would reach or
                            // cross the edge is dropped whole.
                            if (Canvas.GetTop(designerItem) + deltaVertical > 0)
                            {
                                Canvas.SetTop(designerItem, Canvas.GetTop(designerItem) + deltaVertical);
                                designerItem.Height -= deltaVertical;
                            }
                            break;
                    }
                    double deltaHorizontal;
                    switch (HorizontalAlignment)
                    {
                        //左对齐
                        case HorizontalAlignment.Left:
                            deltaHorizontal = Math.Min(e.HorizontalChange, designerItem.ActualWidth - designerItem.MinWidth);
                            if (Canvas.GetLeft(designerItem) + deltaHorizontal > 0)
                            {
                                Canvas.SetLeft(designerItem, Canvas.GetLeft(designerItem) + deltaHorizontal);
                                designerItem.Width -= deltaHorizontal;
                            }
                           break;
                        //右对齐
                        case HorizontalAlignment.Right:
                            deltaHorizontal = Math.Min(-e.HorizontalChange, designerItem.ActualWidth - designerItem.MinWidth);
                            if (Canvas.GetLeft(designerItem) + designerItem.ActualWidth - deltaHorizontal < canvas.ActualWidth)
                            {
                                designerItem.Width -= deltaHorizontal;
                            }
                            break;
                    }
                }
            }
            // Marked handled even when no edge moved.
            e.Handled = true;
        }
    }
}
