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
        bool OperationConfirmed = true; //assume default value based on setting

        if (Settings.Default.ShowConfirmationDialog == true)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                ConfirmationWindow cvm = new ConfirmationWindow(confirmationText);
                OperationConfirmed = cvm.ShowDialog() == true;
            }
            ));
        }

        return OperationConfirmed;
    }
}
