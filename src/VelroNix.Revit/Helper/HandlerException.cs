/*
 * Turns any exception into a message box for the user. It logs the exception through NLog unless
 * it is a DomainException or a connection or name-resolution failure; those are shown without
 * logging.
 */
using System;
using System.Net;
using System.Windows.Forms;
using NLog;
using VelroNix.Model;
using Resources = VelroNix.Revit.Properties.Resources;
using Logger = NLog.Logger;
using LogManager = NLog.LogManager;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace VelroNix.Revit.Helper
{
    public static class HandlerException
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private static void HandleDomainException(DomainException e)
        {
            MessageBox.Show( e.Message );
        }

        private static void HandleWebException(WebException exception)
        {
     
            // When the network can't be reached, the user sees the localized ConnectFailure text
            // instead of the raw exception message.
            if (exception.Status == WebExceptionStatus.ConnectFailure || exception.Status == WebExceptionStatus.NameResolutionFailure)
            {
                MessageBox.Show( Resources.ConnectFailure );
            }
            else
            {
                Logger.Error( exception );

                MessageBox.Show( exception.Message );
            }
        }

        public static void Handle( Exception exception )
        {
            // Each specific type returns early, so only exceptions matching neither check fall
            // through to the log-and-show path.
            if(exception is WebException webException)
            {
                HandleWebException( webException );
                return;
            }

            if(exception is DomainException domainException)
            {
                HandleDomainException( domainException );
                return;
            }

            Logger.Error( exception );

            MessageBox.Show(exception.Message);
        }
    }

    public class ValidationResutlsException: Exception
    {
        public ValidationResutlsException( IReadOnlyList<ValidationResult> validationResults )
        {
            ValidationResults = validationResults;
        }

        public IReadOnlyList<ValidationResult> ValidationResults { get; }

        /// <summary>
        /// The message is the first result's ErrorMessage, so the list must hold at least one
        /// result, since First throws on an empty list.
        /// </summary>
        public override string Message => ValidationResults.First().ErrorMessage;
    }

}
