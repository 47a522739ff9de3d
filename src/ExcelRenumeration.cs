/*
 * Exports a list of remunerations to a new, visible Excel workbook through COM interop. Create
 * walks the list twice. The first pass writes a 13-row pay block per remuneration on the first
 * sheet, and the second writes each one's timesheet jobs on a second sheet. In both passes the row
 * returned by one call is fed into the next. Each pay block calculates its remuneration, marks it
 * processed and saves it before writing cells. Only the first job-line call, which starts at row
 * 0, writes column headings.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace MIDANIX
{
    public class ExcelRenumeration
    {
        /// <summary>
        /// Each ExcelRenumeration object starts its own Excel instance at construction, shown only
        /// after both sheets are written.
        /// </summary>
        private Application objAppl = new Application();

        private Range range;
        private _Workbook objBook;
        private Workbooks objBooks;
        private Sheets objSheets;
        private _Worksheet objSheet;

        /// <summary>
        /// Writes the remunerations as a new workbook, the pay blocks stacked on the first sheet
        /// and the job lines of each on a second, and shows it.
        /// </summary>
        public void Create(List<MELDAREL_RENUMERATION> Renumerations)
        {
            objBooks = objAppl.Workbooks;
            objBook = objBooks.Add();
            objSheets = objBook.Worksheets;
            objSheet = (_Worksheet)objSheets[1];
            // The row counter is chained through the blocks as 0, 13, 26 and so on, since each
            // block returns its start plus 13.
            int line = 0;
            foreach (MELDAREL_RENUMERATION Renumeration in Renumerations)
                line = WriteRenumerationBlock(objSheet, Renumeration, line);
            // The job sheet goes after the pay sheet and restarts the row count at 0, so its
            // headings land on row 1.
            objSheet = (_Worksheet)objSheets.Add(After: objSheet);
            line = 0;
            foreach (MELDAREL_RENUMERATION Renumeration in Renumerations)
                line = WriteJobLines(objSheet, Renumeration, line);
            objAppl.Visible = true;
        }

        /// <summary>
        /// Lays out one remuneration in rows StartLine+1 to +11: a name row, an earnings and
        /// deductions table in columns 1 to 4 (label, hours, rate, amount), and an IRPS working in
        /// columns 6 and 7. Returns StartLine+13, leaving row +12 blank.
        /// </summary>
        private int WriteRenumerationBlock(_Worksheet Sheet, MELDAREL_RENUMERATION Renumeration, int StartLine)
        {
            // Calculate runs first, and the remuneration is flagged processed and saved before any
            // cell is written, even when it has no package.
            MELDAREL_RENUM_RECORD r = Renumeration.Calculate();
            Renumeration.dbo.PROCESSED = 'Y';
            Renumeration.Update();

            int line = StartLine;
            Sheet.Cells[line + 1, 1] = Renumeration.Supplier.dbo.NAME + " " + Renumeration.Supplier.dbo.SURNAME;
            // Without a package, only the name and a notice are written and no formatting is
            // applied. The block still takes 13 rows, so later blocks keep their spacing.
            if (r.Package != null)
            {
                Sheet.Cells[line + 2, 1] = "NORMAL TIME";
                Sheet.Cells[line + 2, 2] = r.NORMAL_HOURS;
                Sheet.Cells[line + 2, 3] = r.Package.dbo.HOURLY_RATE;
                Sheet.Cells[line + 2, 4] = r.NORMAL_HOURS_VALUE;
                Sheet.Cells[line + 3, 1] = "O/T 1.5";
                Sheet.Cells[line + 3, 2] = r.OT1_HOURS;
                // An overtime rate is the hourly rate times the package's factor; for example, a
                // rate of 100 with factor 1.5 shows 150.
                Sheet.Cells[line + 3, 3] = r.Package.dbo.HOURLY_RATE * r.Package.dbo.OT1_FACTOR;
                Sheet.Cells[line + 3, 4] = r.OT1_HOURS_VALUE;
                Sheet.Cells[line + 4, 1] = "O/T 2.0";
                Sheet.Cells[line + 4, 2] = r.OT2_HOURS;
                Sheet.Cells[line + 4, 3] = r.Package.dbo.HOURLY_RATE*r.Package.dbo.OT2_FACTOR;
                Sheet.Cells[line + 4, 4] = r.OT2_HOURS_VALUE;
                Sheet.Cells[line + 5, 1] = "OTHER";
                // OTHER is a single unit at the WA rate, so its rate and amount show the same
                // figure.
                Sheet.Cells[line + 5, 2] = 1;
                Sheet.Cells[line + 5, 3] = r.Package.dbo.WA_RATE;
                Sheet.Cells[line + 5, 4] = r.Package.dbo.WA_RATE;
                Sheet.Cells[line + 6, 1] = "GROSS SALARY";
                Sheet.Cells[line + 6, 4] = r.SALARY;
                //Deductions
                Sheet.Cells[line + 8, 1] = "Deductions";
                Sheet.Cells[line + 9, 1] = "IRPS";
                Sheet.Cells[line + 9, 4] = r.IRPS_DEDUCTION;
                Sheet.Cells[line + 10, 1] = "INSS";
                Sheet.Cells[line + 10, 4] = r.INSS_DEDUCTION;
                Sheet.Cells[line + 11, 1] = "NETT SALARY";
                Sheet.Cells[line + 11, 4] = r.NETT_SALARY;

                // The IRPS working sits beside the main table in rows +2 to +9. Row +7 has an
                // empty label and holds the coefficient's value under the coefficient row.
                Sheet.Cells[line + 2, 6] = "IRPS CALCULATION";
                Sheet.Cells[line + 3, 6] = "SALARY";
                Sheet.Cells[line + 3, 7] = r.SALARY;
                Sheet.Cells[line + 4, 6] = "LIMIT ON GROSS";
                Sheet.Cells[line + 4, 7] = r.LIMIT_ON_GROSS;
                Sheet.Cells[line + 5, 6] = "SALARY-LIMIT";
                Sheet.Cells[line + 5, 7] = r.SALARY_AFTER_LIMIT;
                Sheet.Cells[line + 6, 6] = "COEFFICIANT";
                Sheet.Cells[line + 6, 7] = r.APPLICABLE_COEFICIENT;
                Sheet.Cells[line + 7, 6] = "";
                Sheet.Cells[line + 7, 7] = r.APPLICABLE_COEFICIENT_VALUE;
                Sheet.Cells[line + 8, 6] = "DEPENDANT VALUE";
                Sheet.Cells[line + 8, 7] = r.DEPENDANT_VALUE;
                Sheet.Cells[line + 9, 6] = "IRPS";
                Sheet.Cells[line + 9, 7] = r.IRPS_DEDUCTION;
            }
            else 
            {
                Sheet.Cells[line + 2, 1] = "N0 RENUMERATION Information";

                return StartLine + 13;

            }


            ExcelHelper h = new ExcelHelper(Sheet);
            // The name row is filled, set in bold 14-point, bordered and merged across columns 1
            // to 7, so it spans both tables.
            h.BackgroundFill(line + 1, 1);
            h.Font(rowStart: line + 1, colStart: 1, rowTo: line + 1, colTo: 1, family: "Calibri", size: 14, bold: true);
            h.DrawAllBorders(true, line + 1, 1, line + 1, 7);
            h.MergeAndCenter(line + 1, 1, 7);
            // Earnings labels in rows +2 to +7 and deduction labels in rows +9 to +11 are
            // right-aligned. The Deductions title between them is merged over columns 1 to 4.
            h.AllignTextRight(line + 2, 1, line + 7, 1);
            h.MergeAndCenter(line + 8, 1, 4);
            h.AllignTextRight(line + 9, 1, line + 11, 1);

            // Column 2 holds hours, and columns 3 and 4 hold money. These calls name a start
            // column only, with no rows.
            h.NumberFormatGeneral(colStart: 2);
            h.NumberFormatCurrency(colStart: 3);
            h.NumberFormatCurrency(colStart: 4);

            // The left table is bordered from row +2 to +11, including the blank row +7, and the
            // NETT SALARY row is bolded and filled.
            h.DrawAllBorders(true,line + 2, 1, line + 11, 4);
            h.Font(rowStart: line + 11, colStart: 1, rowTo: line + 11, colTo: 4, family: "Calibri", size: 11, bold: true);
            h.BackgroundFill(line + 11, 1, line + 11, 4);
            
            h.DrawAllBorders(true, line + 2, 6, line + 9, 7);
            h.MergeAndCenter(line + 2, 6, 7);
            h.AllignTextRight(line + 3, 6, line + 9, 6);
            // Salary, limit and salary-after-limit are money, the coefficient in row +6 is a
            // percentage, and rows +7 to +9 are money again.
            h.NumberFormatCurrency(rowStart: line + 3, colStart: 7, rowTo: line + 5, colTo: 7);
            h.NumberFormatPercentage(rowStart: line + 6, colStart: 7);
            h.NumberFormatCurrency(rowStart: line + 7, colStart: 7, rowTo: line + 9, colTo: 7);
            
            range = Sheet.Columns;
            range.AutoFit();

            return line + 13;
        }
        
        /// <summary>
        /// Same layout as the invoice job rows, with 17 columns and a header only when StartLine is
        /// 0.
        /// </summary>
        public int WriteJobLines(_Worksheet Sheet, MELDAREL_RENUMERATION Renumeration, int StartLine)
        {
            int line = StartLine;
            int col = 0;

            // Headings are written only for the first call on a sheet, since Create passes 0 only
            // for the first remuneration.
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
            foreach (MELDAREL_TIMESHEET t in Renumeration.Timesheet)
            {
                // col restarts at 0 for each timesheet. The assignment inside the first index
                // moves to the next row, and columns run from 1 to 17.
                col = 0; 
                Sheet.Cells[line = line + 1, col = col + 1] = t.Job.dbo.JOB_NUMBER;
                Sheet.Cells[line, col = col + 1] = t.Job.dbo.DATE;
                Sheet.Cells[line, col = col + 1] = t.Job.Customer.dbo.CUSTOMER_NAME;
                Sheet.Cells[line, col = col + 1] = t.Job.Supplier.FullName;
                Sheet.Cells[line, col = col + 1] = t.Job.Supplier.dbo.POSITION;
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

            // The helper spans row 1, column 1 to the last written cell. So each call formats from
            // the top of the sheet down to its own last row, not only the rows it just wrote.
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

            // Returns one past the last written row, which Create passes in as the next call's
            // StartLine.
            return line + 1;
        }

    }
}
