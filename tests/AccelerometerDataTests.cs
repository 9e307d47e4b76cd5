/*
 * Exercises AccelerometerData against the simulated sensor. Each test sets the static
 * Accelerometer.Reading and waits for the 20 ms timer to deliver it. The tests then check the
 * copied X, Y and Z, the angles measured after calibrate, and the error report when the sensor
 * cannot start.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;
using SantaLander;
using Xunit;

// The games open windows and all tests share the simulated reading: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AccelerometerDataTests
{
    /// <summary>
    /// Polls for up to 2000 ms and fails the test if the condition never holds, for example when no
    /// reading arrives.
    /// </summary>
    static void Until(Func<bool> condition)
    {
        Assert.True(SpinWait.SpinUntil(condition, 2000));
    }

    [Fact]
    public void AReadingReachesXYAndZUntilDisposed()
    {
        Accelerometer.Reading = new Vector3(0.1f, -0.2f, -0.9f);
        var data = new AccelerometerData();
        using (data)
        {
            Until(() => data.Z == -0.9f);
            Assert.Equal(0.1f, data.X);
            Assert.Equal(-0.2f, data.Y);
        }
        // 100 ms spans about five 20 ms ticks, so X still reading 0.1 shows that disposal stopped
        // the updates.
        Accelerometer.Reading = Vector3.Zero;
        Thread.Sleep(100);
        Assert.Equal(0.1f, data.X);
    }

    [Fact]
    public void AnglesAreMeasuredFromTheCalibratedReading()
    {
        Accelerometer.Reading = new Vector3(0.6f, 0, 0.8f);
        using (var data = new AccelerometerData())
        {
            Until(() => data.Z == 0.8f);
            data.calibrate();
            Accelerometer.Reading = new Vector3(0, 0.6f, 0.8f);
            Until(() => data.Y == 0.6f);
            // With a calibrated reading of (0.6, 0, 0.8) and a current one of (0, 0.6, 0.8), the
            // expected angles are the arccosines of -0.36 (0.6×0.6) and -0.48 (0.6×0.8), compared
            // to four decimal places.
            Assert.Equal(Math.Acos(-0.36), data.XY, 4);
            Assert.Equal(Math.Acos(-0.48), data.XZ, 4);
            Assert.Equal(Math.Acos(-0.48), data.YZ, 4);
        }
    }

    [Fact]
    public void ASensorThatCannotStartIsReportedAndTheGameCarriesOn()
    {
        TextWriter stderr = Console.Error;
        var error = new StringWriter();
        Console.SetError(error);
        // With this set to false, the simulated Start throws AccelerometerFailedException with
        // ErrorId 1. The test expects the constructor to survive it, X to stay 0, and the error to
        // appear on standard error.
        Accelerometer.IsSupported = false;
        try
        {
            using (var data = new AccelerometerData())
                Assert.Equal(0f, data.X);
        }
        finally
        {
            // Restored in finally so that a failing assertion leaves no later test without a
            // sensor or with standard error redirected.
            Accelerometer.IsSupported = true;
            Console.SetError(stderr);
        }
        Assert.Contains("ErrorId 1 during the start operation with error message The accelerometer is not supported", error.ToString());
    }
}
