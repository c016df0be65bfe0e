/*
 * Lets a worker thread read and change Windows Forms controls. Each public method packs its
 * arguments into an array and passes it, with a matching delegate, to Control.Invoke. Invoke runs
 * the paired Invoke method on the thread that owns the control and blocks until it returns. The
 * pairs cover text boxes, buttons, date pickers, check boxes and data grids. The Table form's
 * worker uses them to read its inputs, lock and unlock them, and show its results.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace Quadaro
{
    static class UI
    {
        ////////////////////////////////////////////////////////////////
        // Text box update                                            //
        ////////////////////////////////////////////////////////////////
        public delegate void InvokeTextCallBack(ref TextBox Box, String Text);

        public static void UpdateText(ref TextBox Box, String Text)
        {
            // The array order must match the delegate's parameters, Box and then Text. A mismatch
            // shows only at run time, not at compile time.
            object[] Parameters = new object[] { Box, Text };

            Box.Invoke(new InvokeTextCallBack(InvokeText), Parameters);
        }

        public static void UpdateText(ref TextBox Box, String Text, Boolean Line)
        {
            // With Line, the current text is read through its own Invoke and the new text plus a
            // line break is appended. The whole box content is then replaced: "x" + newline
            // followed by "b" becomes "x", newline, "b", newline.
            if (Line)
                Text = GetText(ref Box) + Text + System.Environment.NewLine;

            UpdateText(ref Box, Text);
        }

        public static void UpdateText(ref TextBox Box, String Text, Boolean Line, Boolean Date)
        {
            // The bracketed local date and time is put in front of the new text before appending,
            // so each added line carries its own timestamp.
            if (Date)
                Text = "[" + System.DateTime.Now.ToString() + "] " + Text;

            UpdateText(ref Box, Text, Line);
        }

        // Invoke method
        public static void InvokeText(ref TextBox Box, String Text)
        {
            Box.Text = Text;
        }

        //////////////////////////////////////////////////////////////////
        // Text box scrolling                                           //
        //////////////////////////////////////////////////////////////////
        public delegate void InvokeScrollCallBack(ref TextBox Box);

        public static void ScrollText(ref TextBox Box)
        {
            object[] Parameters = new object[] { Box };

            Box.Invoke(new InvokeScrollCallBack(InvokeScroll), Parameters);
        }

        public static void InvokeScroll(ref TextBox Box)
        {
            // Moving the caret to the end and scrolling to it shows the last line, for example one
            // just added by UpdateText.
            Box.SelectionStart = Box.Text.Length;
            Box.ScrollToCaret();
            Box.Refresh();
        }

        //////////////////////////////////////////////////////////////////
        // Text box read                                                //
        //////////////////////////////////////////////////////////////////
        public delegate String InvokeGetTextCallBack(ref TextBox Box);

        // Get text
        public static String GetText(ref TextBox Box)
        {
            object[] Parameters = new object[] { Box };
            // Invoke returns the delegate's result as an object; ToString turns it back into the
            // box text.
            return Box.Invoke(new InvokeGetTextCallBack(InvokeGetText), Parameters).ToString();
        }

        // Invoke method
        public static String InvokeGetText(ref TextBox Box)
        {
            return Box.Text;
        }

        //////////////////////////////////////////////////////////////////
        // Read only                                                    //
        //////////////////////////////////////////////////////////////////
        public delegate void InvokeROTextCallBack(ref TextBox Box, Boolean RO);

        public static void ROText(ref TextBox Box, Boolean RO)
        {
            object[] Parameters = new object[] { Box, RO };

            // ReadOnly stops edits but leaves the box enabled. Table sets it while its worker runs
            // and clears it afterwards.
            Box.Invoke(new InvokeROTextCallBack(InvokeROText), Parameters);
        }

        // InvokeRO
        public static void InvokeROText(ref TextBox Box, Boolean RO)
        {
            Box.ReadOnly = RO;
        }

        //////////////////////////////////////////////////////////////////
        // Enable / Disable a button                                    //
        //////////////////////////////////////////////////////////////////
        public delegate void InvokeButtonCallBack(ref Button Button, Boolean Enable);

        public static void EnableButton(ref Button Button, Boolean Enable)
        {
            object[] Parameters = new object[] { Button, Enable};

            // Enabled must be set on the owning thread, so even a worker's call goes through
            // Invoke.
            Button.Invoke(new InvokeButtonCallBack(InvokeButton), Parameters);
        }

        // Invoke method
        public static void InvokeButton(ref Button Button, Boolean Enable)
        {
            Button.Enabled = Enable;
        }

        //////////////////////////////////////////////////////////////////
        // Enable / Disable a datepicker                                //
        //////////////////////////////////////////////////////////////////
        public delegate void InvokePickerCallBack(ref DateTimePicker Picker, Boolean Enable);

        public static void EnablePicker(ref DateTimePicker Picker, Boolean Enable)
        {
            object[] Parameters = new object[] { Picker, Enable };

            // Same pattern as EnableButton, for a date picker.
            Picker.Invoke(new InvokePickerCallBack(InvokePicker), Parameters);
        }

        // Invoke method
        public static void InvokePicker(ref DateTimePicker Picker, Boolean Enable)
        {
            Picker.Enabled = Enable;
        }

        //////////////////////////////////////////////////////////////////
        // Enable / Disable check box                                   //
        //////////////////////////////////////////////////////////////////
        public delegate void InvokeCheckCallBack(ref CheckBox Check, Boolean Enable);

        public static void EnableCheck(ref CheckBox Check, Boolean Enable)
        {
            object[] Parameters = new object[] { Check, Enable };

            // Same pattern as EnableButton, for a check box.
            Check.Invoke(new InvokeCheckCallBack(InvokeCheck), Parameters);
        }

        // Invoke method
        public static void InvokeCheck(ref CheckBox Check, Boolean Enable)
        {
            Check.Enabled = Enable;
        }


        //////////////////////////////////////////////////////////////////
        // Setup results grid                                           //
        //////////////////////////////////////////////////////////////////
        public delegate void InvokeDataGridResultCallBack(ref DataGridView Grid, DataTable Results);

        public static void DataGridResult(ref DataGridView Grid, DataTable Results)
        {
            object[] Parameters = new object[] { Grid, Results };

            // The grid takes the given table as its data source and builds its rows from it.
            Grid.Invoke(new InvokeDataGridResultCallBack(InvokeDataGridResult), Parameters);
        }

        // Set the results table
        public static void InvokeDataGridResult(ref DataGridView Grid, DataTable Results)
        {
            Grid.DataSource = Results;
        }

        //////////////////////////////////////////////////////////////////
        // Redraw results grid                                          //
        //////////////////////////////////////////////////////////////////
        public delegate void InvokeDataGridRefreshCallBack(ref DataGridView Grid);

        public static void DataGridRefresh(ref DataGridView Grid)
        {
            object[] Parameters = new object[] { Grid };

            // Refresh only repaints the grid; it does not change its data source.
            Grid.Invoke(new InvokeDataGridRefreshCallBack(InvokeDataGridRefresh), Parameters);
        }

        // Redraw the results grid
        public static void InvokeDataGridRefresh(ref DataGridView Grid)
        {
            Grid.Refresh();
        }
    }
}
