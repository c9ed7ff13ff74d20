/*
 * Tests that the view model raises PropertyChanged on every assignment, including a repeated
 * value, and that its left-click command runs with a null parameter. Also tests that
 * DelegateCommand passes CanExecute to its predicate and Execute to its action.
 */
using ImageThumControl.Common;
using ImageThumControl.ViewModel;
using System.Collections.Generic;
using Xunit;

namespace ImageThumControl.Tests
{
    public class ImageThumbViewModelTests
    {
        [Fact]
        public void SettersNotifyEvenWhenUnchanged_AndCommandRuns()
        {
            var model = new ImageThumbViewModel();
            var raised = new List<string>();
            model.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            model.IsChecked = true;
            // The same value is assigned again, and the expected list still holds IsChecked twice.
            model.IsChecked = true;
            model.DrawRectWidth = 5;
            model.DrawRectHeight = 0;

            Assert.Equal(new[] { "IsChecked", "IsChecked", "DrawRectWidth", "DrawRectHeight" }, raised);
            Assert.True(model.Command_ControlMouseLeftClicked.CanExecute(null));
            model.Command_ControlMouseLeftClicked.Execute(null);
        }
    }

    public class DelegateCommandTests
    {
        [Fact]
        public void CanExecuteAsksPredicate_AndExecuteRunsActionWithParameter()
        {
            object received = null;
            var command = new DelegateCommand(p => received = p, p => p is string);

            Assert.True(command.CanExecute("roi"));
            // An int fails the `p is string` predicate, so this returns false.
            Assert.False(command.CanExecute(1));

            command.Execute("roi");
            Assert.Equal("roi", received);
        }
    }
}
