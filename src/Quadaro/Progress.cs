/*
 * Sets a progress bar's value or maximum from any thread. Each change goes to Control.Invoke,
 * which runs the matching Invoke method on the bar's own thread and waits until it finishes.
 */
using System;
using System.Windows.Forms;

namespace Quadaro
{
    static class Progress
    {
        ///////////////////////////////////////////////////////////////////
        // Progress bar

        public delegate void InvokeCallBack(ref ProgressBar Bar, int Value);

        public static void Update(ref ProgressBar Bar, int Value)
        {
            // The array must follow the delegate's parameter order, bar first and then value.
            object[] Parameters = new object[] { Bar, Value};

            Bar.Invoke(new InvokeCallBack(InvokeValue), Parameters);
        }

        public static void InvokeValue(ref ProgressBar Bar, int Value)
        {
            Bar.Value = Value;
        }

        ///////////////////////////////////////////////////////////////////
        // Maximum

        public delegate void InvokeMaximumCallBack(ref ProgressBar Bar, int Max);

        public static void Maximum(ref ProgressBar Bar, int Max)
        {
            object[] Parameters = new object[] { Bar, Max };

            Bar.Invoke(new InvokeMaximumCallBack(InvokeMaximum), Parameters);
        }

        public static void InvokeMaximum(ref ProgressBar Bar, int Max)
        {
            Bar.Maximum = Max;
        }
    }
}
