/*
 * Gives API controllers a shared route pattern and a confirmation check. When the
 * ShowConfirmationDialog setting is on, the check shows a modal window on the WPF UI thread and
 * blocks the request until the user answers.
 */
using LocalServer.UI.Wpf.Forms;
using LocalServer.UI.Wpf.Properties;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Windows;
using System.Windows.Threading;

namespace LocalServer.UI.Wpf.Controllers;

[Route("api/[controller]/[action]/{id?}")]
[ApiController]
public class BaseApiController : ControllerBase
{
    protected ILogger _logger;

    protected bool IsOperationConfirmed(string confirmationText)
    {
        bool operationConfirmed = true; //assume default value based on setting

        if (Settings.Default.ShowConfirmationDialog)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                ConfirmationWindow confirmationWindow = new ConfirmationWindow(confirmationText);
                // ShowDialog returns a nullable bool, so closing the window without a result
                // counts as declined.
                operationConfirmed = confirmationWindow.ShowDialog() == true;
            }
            ));
        }

        return operationConfirmed;
    }
}
