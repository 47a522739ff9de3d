/*
 * Exports one invoice to a new, visible Excel workbook through COM interop. The first sheet gets a
 * header block and three hours tables, and the second gets a row per timesheet job. Create runs
 * both writers in order on sheets of a single workbook. Each writer takes a start row and returns
 * the row after its last written one, so blocks can be chained. Writing the summary also marks the
 * invoice issued and saves it before any cell is filled. The COM objects are kept in fields and
 * overwritten on each Create.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace MIDANIX
{
    public class ExcelInvoice
    {
        /// <summary>
        /// Each ExcelInvoice starts its own Excel instance when it is constructed. Create makes it
        /// visible only after both sheets are written.
        /// </summary>
        private Application objAppl = new Application();

        private _Workbook objBook;
        private Workbooks objBooks;
        private Sheets objSheets;
        private _Worksheet objSheet;
        /// <summary>
        /// Used only to reach a sheet's columns for AutoFit.
        /// </summary>
        private Range range;

        /// <summary>
        /// Writes the invoice as a new workbook, the summary on the first sheet and the job lines
        /// on a second, and shows it.
        /// </summary>
        public void Create(MELDAREL_INVOICE Invoice)
        {
            objBooks = objAppl.Workbooks;
            objBook = objBooks.Add();
            objSheets = objBook.Worksheets;
            // Excel worksheet indexes are 1-based, so index 1 is the first sheet of the new
            // workbook.
            objSheet = (_Worksheet)objSheets[1];
            // Start row 0 puts the customer name on row 1, since every write adds at least 1 to
            // the start row.
            WriteInvoiceSummery(objSheet, Invoice, 0);
            // The job sheet is added after the summary sheet, so it becomes the second tab. The
            // summary's returned row is not needed, because each sheet starts from 0.
            objSheet = (_Worksheet)objSheets.Add(After: objSheet);
            // Passing 0 makes WriteJobLines write its column headings on row 1.
            WriteJobLines(objSheet, Invoice, 0);
            objAppl.Visible = true;
        }

        /// <summary>
        /// Writes the invoice's header and its hours per position, supplier and plant number on
        /// Sheet. Returns one past the last plant row.
        /// </summary>
        public int WriteInvoiceSummery(_Worksheet Sheet, MELDAREL_INVOICE Invoice, int StartLine)
        {
            int line = StartLine;
            MELDAREL_INVOICE_STATS stats = Invoice.Statistics;


            // The invoice is flagged issued and saved before any cell is written, so a failure
            // later in the export still leaves it marked issued.
            Invoice.dbo.ISSUED = 'Y';
            Invoice.Update();
            int statstart = StartLine;

            // The header block covers rows StartLine+1 to +5, with labels in column 1 and values
            // in column 2. With StartLine 0 that is rows 1 to 5.
            Sheet.Cells[statstart + 1, 1] = Invoice.Customer.dbo.CUSTOMER_NAME;
            Sheet.Cells[statstart + 2, 1] = "INVOICE NUMBER";
            Sheet.Cells[statstart + 2, 2] = Invoice.GetInvoiceNumber();
            Sheet.Cells[statstart + 3, 1] = "INVOICE DATE";
            Sheet.Cells[statstart + 3, 2] = Invoice.dbo.INVOICE_DATE.ToShortDateString();
            Sheet.Cells[statstart + 4, 1] = "INVOICE PERIOD START";
            Sheet.Cells[statstart + 4, 2] = Invoice.dbo.INVOICE_PERIOD_START.ToShortDateString();
            Sheet.Cells[statstart + 5, 1] = "INVOICE PERIOD END";
            Sheet.Cells[statstart + 5, 2] =  Invoice.dbo.INVOICE_PERIOD_END.ToShortDateString();

            ExcelHelper h = new ExcelHelper(Sheet);
            h.BackgroundFill(statstart + 1, 1);
            h.Font(rowStart: statstart + 1, colStart: 1, rowTo: statstart + 1, colTo: 1, family: "Calibri", size: 14, bold: true);
            // After bordering, the customer name is merged across columns 1 to 4 and each header
            // value across columns 2 to 4.
            h.DrawAllBorders(allEdges: true, rowStart: statstart + 1, colStart: 1, rowTo: statstart + 5, colTo: 4);
            h.MergeAndCenter(statstart + 1, 1, 4);
            h.MergeAndCenter(statstart + 2, 2, 4);
            h.MergeAndCenter(statstart + 3, 2, 4);
            h.MergeAndCenter(statstart + 4, 2, 4);
            h.MergeAndCenter(statstart + 5, 2, 4);

            // One blank row is left after the header, so with StartLine 0 the first table's title
            // goes on row 7.
            line = statstart + 7;//new start line;
            int sLine = line;

            Sheet.Cells[line, 1] = "HOURS PER POST TYPE";
            line++;
            Sheet.Cells[line, 1] = "LINE DESCRIPTION";
            Sheet.Cells[line, 2] = "STD HOURS";
            Sheet.Cells[line, 3] = "OT1 HOURS";
            Sheet.Cells[line, 4] = "OT2 HOURS";
            // Each position line gets one row below the headings. With three lines and sLine 7
            // they fill rows 9 to 11. An empty list leaves only the title and heading rows.
            foreach (MELDAREL_INVOICE_STATS_LINE HoursLine in stats.PositionLines)
            {

                line++;
                Sheet.Cells[line, 1] = HoursLine.Description;
                Sheet.Cells[line, 2] = HoursLine.StdHours;
                Sheet.Cells[line, 3] = HoursLine.OT1Hours;
                Sheet.Cells[line, 4] = HoursLine.OT2Hours;
            }

            // Each table is bordered from its title row to its last data row, its title is merged
            // over columns 1 to 4, and its title and heading rows are filled.
            h.DrawAllBorders(allEdges: true, rowStart: sLine, colStart: 1, rowTo: line, colTo: 4);
            h.MergeAndCenter(sLine, 1, 4);
            h.BackgroundFill(sLine, 1, sLine + 1,4);
            h.NumberFormatGeneral(rowStart: sLine + 1, colStart: 2, rowTo: line + 2, colTo: 4);

            // One blank row is left between tables. Following the example above, the supplier
            // table's title lands on row 13.
            line = line + 2;//new start line;
            sLine = line;

            Sheet.Cells[line, 1] = "HOURS PER SUPPLIER";
            line++;
            Sheet.Cells[line, 1] = "LINE DESCRIPTION";
            Sheet.Cells[line, 2] = "STD HOURS";
            Sheet.Cells[line, 3] = "OT1 HOURS";
            Sheet.Cells[line, 4] = "OT2 HOURS";
            foreach (MELDAREL_INVOICE_STATS_LINE NameLine in stats.NameLines)
            {

                line++;
                Sheet.Cells[line, 1] = NameLine.Description;
                Sheet.Cells[line, 2] = NameLine.StdHours;
                Sheet.Cells[line, 3] = NameLine.OT1Hours;
                Sheet.Cells[line, 4] = NameLine.OT2Hours;
            }
            h.DrawAllBorders(allEdges: true, rowStart: sLine, colStart: 1, rowTo: line, colTo: 4);
            h.MergeAndCenter(sLine, 1, 4);
            h.BackgroundFill(sLine, 1, sLine + 1, 4);
            h.NumberFormatGeneral(rowStart: sLine + 1, colStart: 2, rowTo: line + 2, colTo: 4);

            line = line + 2;//new start line;
            sLine = line;

            Sheet.Cells[line, 1] = "HOURS PER PLANT NO";
            line++;
            Sheet.Cells[line, 1] = "LINE DESCRIPTION";
            Sheet.Cells[line, 2] = "STD HOURS";
            Sheet.Cells[line, 3] = "OT1 HOURS";
            Sheet.Cells[line, 4] = "OT2 HOURS";
            foreach (MELDAREL_INVOICE_STATS_LINE PlantLine in stats.PlantNoLines)
            {

                line++;
                Sheet.Cells[line, 1] = PlantLine.Description;
                Sheet.Cells[line, 2] = PlantLine.StdHours;
                Sheet.Cells[line, 3] = PlantLine.OT1Hours;
                Sheet.Cells[line, 4] = PlantLine.OT2Hours;
            }
            h.DrawAllBorders(allEdges: true, rowStart: sLine, colStart: 1, rowTo: line, colTo: 4);
            h.MergeAndCenter(sLine, 1, 4);
            h.BackgroundFill(sLine, 1, sLine + 1, 4);
            h.NumberFormatGeneral(rowStart: sLine+1, colStart: 2, rowTo: line + 2, colTo: 4); 

            // AutoFit runs once, after all three tables, so column widths fit the longest text in
            // any of them.
            range = Sheet.Columns;
            range.AutoFit();

            // This is one past the last plant row, or one past the plant heading row when there
            // are no plant lines.
            return line + 1;
        }


        /// <summary>
        /// Writes one row per timesheet of the invoice, in columns 1 to 17 in heading order.
        /// Headings are written only when StartLine is 0. Returns the row after the last one
        /// written.
        /// </summary>
        public int WriteJobLines(_Worksheet Sheet, MELDAREL_INVOICE Invoice, int StartLine)
        {
            int line = StartLine;
            int col = 0;

            // Any other StartLine appends rows without headings, continuing a sheet that an
            // earlier call began.
            if (StartLine == 0)
            {
                //create header
                Sheet.Cells[line = line + 1, col = col + 1] = "Job Number";
                Sheet.Cells[line, col = col + 1] = "Date";
                Sheet.Cells[line, col = col + 1] = "Customer Name";
                Sheet.Cells[line, col = col + 1] = "Supplier Name";
                Sheet.Cells[line, col = col + 1] = "Supplier Type";
                Sheet.Cells[line, col = col + 1] = "Normal Hours";
                Sheet.Cells[line, col = col + 1] = "Overtime 1 Hours";
                Sheet.Cells[line, col = col + 1] = "Overtime 2 Hours";
                Sheet.Cells[line, col = col + 1] = "Model";
                Sheet.Cells[line, col = col + 1] = "Plant No";
                Sheet.Cells[line, col = col + 1] = "Serial No";
                Sheet.Cells[line, col = col + 1] = "Order Number";
                Sheet.Cells[line, col = col + 1] = "Problem";
                Sheet.Cells[line, col = col + 1] = "Corrective Action";
                Sheet.Cells[line, col = col + 1] = "Arrival Time";
                Sheet.Cells[line, col = col + 1] = "Departure Time";
                Sheet.Cells[line, col = col + 1] = "Customer Contact Name";
            }
            foreach (MELDAREL_TIMESHEET t in Invoice.Timesheet)
            {
                // col restarts at 0 for each timesheet. The assignment inside the first index
                // advances line, so each timesheet takes the next row, columns 1 to 17.
                col = 0;
                Sheet.Cells[line = line + 1, col = col + 1] = t.Job.dbo.JOB_NUMBER;
                Sheet.Cells[line, col = col + 1] = t.Job.dbo.DATE;
                Sheet.Cells[line, col = col + 1] = t.Job.Customer.dbo.CUSTOMER_NAME;
                Sheet.Cells[line, col = col + 1] = t.Job.Supplier.FullName;
                Sheet.Cells[line, col = col + 1] = t.Job.Supplier.dbo.POSITION;
                // The three hours figures come from the job's timesheet values and fill columns 6
                // to 8.
                Sheet.Cells[line, col = col + 1] = t.Job.Timesheet_StdHours;
                Sheet.Cells[line, col = col + 1] = t.Job.Timesheet_OT1Hours;
                Sheet.Cells[line, col = col + 1] = t.Job.Timesheet_OT2Hours;
                Sheet.Cells[line, col = col + 1] = t.Job.dbo.PLANT_MODEL;
                Sheet.Cells[line, col = col + 1] = t.Job.dbo.PLANT_NO;
                Sheet.Cells[line, col = col + 1] = t.Job.dbo.SERIAL_NO;
                Sheet.Cells[line, col = col + 1] = t.Job.dbo.MAIN_SERVICE_ORDER;
                Sheet.Cells[line, col = col + 1] = t.Job.dbo.FOUND_WRONG;
                Sheet.Cells[line, col = col + 1] = t.Job.dbo.CORRECTIVE_ACTION;
                Sheet.Cells[line, col = col + 1] = t.Job.dbo.ARRIVAL_TIME;
                Sheet.Cells[line, col = col + 1] = t.Job.dbo.DEPARTURE_TIME;
                Sheet.Cells[line, col = col + 1] = t.Job.dbo.CUSTOMER_NAME;
            }

            // After the loop, line is the last written row and col is 17 when any row was written.
            // The helper gets row 1, column 1 to that corner, so formatting starts at the top of
            // the sheet whatever StartLine was.
            ExcelHelper h = new ExcelHelper(Sheet, 1, 1, line, col);
            h.AllignText(Constants.xlLeft, Constants.xlTop, false);
            h.DrawAllBorders(true);
            h.BackgroundFill(1);
            // Columns 6 to 8 hold the normal, overtime 1 and overtime 2 hours.
            h.NumberFormatGeneral(colStart: 6);
            h.NumberFormatGeneral(colStart: 7);
            h.NumberFormatGeneral(colStart: 8);
            range = Sheet.Columns;
            range.AutoFit();

            // Returns the row after the last one written; Create does not use it.
            return line + 1;
        }
    }
}
