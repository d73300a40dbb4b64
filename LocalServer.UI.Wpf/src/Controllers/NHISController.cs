/*
 * Passes two calls to native NHISClient functions. GetToken obtains a token string, and SendXml
 * sends XML contents using a URL and token supplied by the caller. A client is therefore expected
 * to fetch a token first and pass it back in NHISOptions. Both actions pass
 * Settings.Default.DemoMode as the last argument and turn the returned ANSI pointer into a string;
 * exceptions are logged and returned as 400 with IsError set.
 */
using LocalServer.Models;
using LocalServer.Models.NHIS;
using LocalServer.UI.Wpf.NHIS;
using LocalServer.UI.Wpf.Properties;

using Microsoft.AspNetCore.Mvc;

using System;
using System.Runtime.InteropServices;

namespace LocalServer.UI.Wpf.Controllers
{
    public class NHISController : BaseApiController
    {
        public NHISController(Microsoft.Extensions.Logging.ILogger<NHISController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Извличане на token от НЦППМЛ
        /// </summary>
        /// <returns>TokenResult</returns>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<TokenResult> GetToken()
        {
            try
            {
                // The token is returned as-is. A zero pointer from the native call yields a null
                // Token while IsError stays false.
                string token = Marshal.PtrToStringAnsi(NHISClient.GetTokenNZIS("",
                                                                               Settings.Default.DemoMode));

                return new TokenResult() { IsError = false, Token = token };
            }
            catch (Exception x)
            {
                _logger.LogError(x, "Грешка при извличане на token");
                return BadRequest(new TokenResult()
                {
                    IsError = true,
                    Message = x.Message
                });
            }
        }

        /// <summary>
        /// Изпращане на XML файл към НЦППМЛ
        /// </summary>
        /// <returns>NHISResult</returns>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        public ActionResult<NHISResult> SendXml(NHISOptions options)
        {
            try
            {
                // The reply is not checked for "ERROR" here. Any returned text counts as success
                // and is passed back in AdditionalInformation.
                string contents = Marshal.PtrToStringAnsi(NHISClient.SendXmlToNZIS(options.URL,
                                                                                             options.Token,
                                                                                             options.Contents,
                                                                                             "",
                                                                                             Settings.Default.DemoMode));
                return new NHISResult() { IsError = false, AdditionalInformation = contents };
            }
            catch (Exception x)
            {
                _logger.LogError(x, "Грешка при извличане на token");
                return BadRequest(new NHISResult()
                {
                    IsError = true,
                    Message = x.Message
                });
            }
        }
    }
}
