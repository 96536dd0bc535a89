/*
 * Checks that when the scanner library's asynchronous start ends in an error code, the manager
 * reports the matching wrapper exception, the error service gives the wrapper's message, and the
 * manager stays uninitialised. The private handler and the non-public result-code enum are reached
 * by reflection.
 */
using System.Reflection;
using CyvaTro.Libraries.SelvoNia;
using Xunit;
using SelvoNiaErrors = CyvaTro.Libraries.SelvoNia.Services.ErrorMessages;

namespace CyvaTro.Tests.Scanners;

public class SelvoNiaTests
{
    [Theory]
    [InlineData("LibraryError", typeof(LibraryErrorException), "Library returned an error.")]
    [InlineData("OutOfMemory", typeof(OutOfMemoryException), "Insufficient memory to perform requested operation.")]
    public void FailedLibraryStart_IsReportedWithTheWrapperMessage(string resultCode, Type exceptionType, string message)
    {
        using var manager = new LiveScanManager();
        Exception? reported = null;
        // The lambda is the only subscriber, so reported stays null unless the completion event
        // fires.
        manager.AsyncInitializeComplete += (_, e) => reported = e.Exception;
        var code = Enum.Parse(typeof(LiveScanManager).Assembly.GetType("CyvaTro.Libraries.SelvoNia.ResultCode")!, resultCode);

        typeof(LiveScanManager).GetMethod("AsyncInitializeCompleteHandler", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(manager, [code, IntPtr.Zero]);

        Assert.IsType(exceptionType, reported);
        Assert.Equal(message, new SelvoNiaErrors().GetError(reported!));
        Assert.False(manager.Initialized);
    }
}
