/*
 * Reads income entries from the loaded tax-data XML into a dictionary of Income records and reads
 * yes/no answers from an interview sheet, then writes both out as data and declaration lines in
 * generateJ. The parameterless constructor walks each form kind in a fixed order and builds
 * parallel XPath iterators for each one. It passes them to NavigateNodes, which moves them in step
 * and adds one Income per form instance. NavigateNodes also returns the running count, so keys
 * stay contiguous across all forms. When no data document is loaded, a single zero-amount type-1
 * entry is stored instead. generateJ numbers instances separately per income type and then appends
 * lines for the interview flags.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.Windows.Forms;

namespace FenteDor.LorviLin.Interview.Logic
{
    public class TypesOfIncome : XMLBean
    {
        public const string FILE_NAME = "TypesOfIncome.xml";
        /// <summary>
        /// Filled from the interview sheet in the constructor or through the setters; scholarships,
        /// stateLocalTaxRefund and disabilityIncome are never assigned by the constructor, only
        /// through their setters.
        /// </summary>
        private bool tip, rentOrRoyalty, schedules, farmIncomeOperation,
            farmIncomeRental, alimony, scholarships, stateLocalTaxRefund, disabilityIncome;
        /// <summary>
        /// Keys are 0-based positions in the order entries were added across all forms; Income.Type
        /// holds the form kind (1 to 8 from the constructor) that generateJ switches on.
        /// </summary>
        private Dictionary<int, Income> income;

        /// <summary>
        /// Passes the directory combined with FILE_NAME to the base class; this overload does not
        /// create the income dictionary, so it stays unassigned unless set through the Income
        /// property.
        /// </summary>
        public TypesOfIncome(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        public TypesOfIncome()
        {
            income = new Dictionary<int, Income>();

            if (InterviewVariables.dataDocument != null)
            {
                XPathNodeIterator nodes;
                XPathNodeIterator amountNodes;
                XPathNodeIterator typeNodes;
                XPathNodeIterator formIndices;
                XPathNodeIterator einNodes;
                int incomeCount = 0;

                // The order of these walks fixes the key ranges: with two W-2s and one 1099-R, the
                // W-2s take keys 0 and 1 and the 1099-R takes key 2, because each call starts from
                // the count returned by the one before.
                nodes = InterviewVariables.nav.Select(Properties.Settings.Default.FormW2Path);
                amountNodes = nodes.Current.Select(Properties.Settings.Default.FormW2Path + "/EntryLINE-1");
                typeNodes = nodes.Current.Select(Properties.Settings.Default.FormW2Path + "/EntryLINE-2");
                formIndices = nodes.Current.Select(Properties.Settings.Default.FormW2Path + Properties.Settings.Default.IndexEntry);
                einNodes = nodes.Current.Select(Properties.Settings.Default.FormW2Path + "/EntryLINE-B");
                incomeCount = NavigateNodes(incomeCount, 1, nodes, amountNodes, typeNodes, formIndices,
                        einNodes, null);

                nodes = InterviewVariables.nav.Select(Properties.Settings.Default.Form1099RPath);
                amountNodes = nodes.Current.Select(Properties.Settings.Default.Form1099RPath + "/EntryLINE-1");
                typeNodes = nodes.Current.Select(Properties.Settings.Default.Form1099RPath + "/EntryLINE-4");
                // A penalty iterator is passed only for the two 1099-R walks; NavigateNodes uses
                // it to split the same forms between type 2 and type 3.
                XPathNodeIterator penaltyNodes = nodes.Current.Select(Properties.Settings.Default.Form1099RPath + "/EntryLINE-7");
                formIndices = nodes.Current.Select(Properties.Settings.Default.Form1099RPath + Properties.Settings.Default.IndexEntry);
                einNodes = nodes.Current.Select(Properties.Settings.Default.Form1099RPath + "/EntryFEIN");
                incomeCount = NavigateNodes(incomeCount, 2, nodes, amountNodes, typeNodes,
                    formIndices, einNodes, penaltyNodes);

                // The 1099-R forms are selected again with fresh iterators because the first walk
                // exhausted the earlier ones; this pass keeps only forms whose EntryLINE-7 value
                // is "1" and stores them as type 3.
                nodes = InterviewVariables.nav.Select(Properties.Settings.Default.Form1099RPath);
                amountNodes = nodes.Current.Select(Properties.Settings.Default.Form1099RPath + "/EntryLINE-1");
                typeNodes = nodes.Current.Select(Properties.Settings.Default.Form1099RPath + "/EntryLINE-4");
                penaltyNodes = nodes.Current.Select(Properties.Settings.Default.Form1099RPath + "/EntryLINE-7"); //Need this for 1099-r disability income.
                formIndices = nodes.Current.Select(Properties.Settings.Default.Form1099RPath + Properties.Settings.Default.IndexEntry);
                einNodes = nodes.Current.Select(Properties.Settings.Default.Form1099RPath + "/EntryFEIN");
                incomeCount = NavigateNodes(incomeCount, 3, nodes, amountNodes, typeNodes,
                    formIndices, einNodes, penaltyNodes);

                nodes = InterviewVariables.nav.Select(Properties.Settings.Default.FormW2GPath);
                amountNodes = nodes.Current.Select(Properties.Settings.Default.FormW2GPath + "/EntryLINE-1");
                typeNodes = nodes.Current.Select(Properties.Settings.Default.FormW2GPath + "/EntryLINE-4");
                formIndices = nodes.Current.Select(Properties.Settings.Default.FormW2GPath + Properties.Settings.Default.IndexEntry);
                einNodes = nodes.Current.Select(Properties.Settings.Default.FormW2GPath + "/EntryPAYER-ID");
                incomeCount = NavigateNodes(incomeCount, 5, nodes, amountNodes, typeNodes,
                        formIndices, einNodes, null);
                
                // Schedule C passes only amounts and indices, so these entries get type 4 with no
                // Tax or TaxId assigned by NavigateNodes.
                nodes = InterviewVariables.nav.Select(Properties.Settings.Default.FormSchCPath);
                amountNodes = nodes.Current.Select(Properties.Settings.Default.FormSchCPath + "/EntryLINE-1");
                formIndices = nodes.Current.Select(Properties.Settings.Default.FormSchCPath + Properties.Settings.Default.IndexEntry);
                incomeCount = NavigateNodes(incomeCount, 4, nodes, amountNodes, null, formIndices, null, null);
               
                // For both statement forms the EntryFEDWITH nodes go in the tax slot, so the
                // federal withholding lands in Income.Tax; STMB2 becomes type 7 and STMB1 becomes
                // type 6.
                nodes = InterviewVariables.nav.Select(Properties.Settings.Default.FormSTMB2Path);
                amountNodes = nodes.Current.Select(Properties.Settings.Default.FormSTMB2Path + "/EntryAMOUNT");
                XPathNodeIterator fedWithNodes = nodes.Current.Select(Properties.Settings.Default.FormSTMB2Path + "/EntryFEDWITH");
                formIndices = nodes.Current.Select(Properties.Settings.Default.FormSTMB2Path + Properties.Settings.Default.IndexEntry);
                incomeCount = NavigateNodes(incomeCount, 7, nodes, amountNodes, fedWithNodes,
                    formIndices, null, null);

                nodes = InterviewVariables.nav.Select(Properties.Settings.Default.FormSTMB1Path);
                amountNodes = nodes.Current.Select(Properties.Settings.Default.FormSTMB1Path + "/EntryAMOUNT");
                fedWithNodes = nodes.Current.Select(Properties.Settings.Default.FormSTMB1Path + "/EntryFEDWITH");
                formIndices = nodes.Current.Select(Properties.Settings.Default.FormSTMB1Path + Properties.Settings.Default.IndexEntry);
                incomeCount = NavigateNodes(incomeCount, 6, nodes, amountNodes, fedWithNodes,
                    formIndices, null, null);

                // For the 1099-G form the amount comes from EntryLINE-4, the tax from EntryLINE-5
                // and the tax id from EntryFEIN; entries get type 8.
                nodes = InterviewVariables.nav.Select(Properties.Settings.Default.Form1099G);
                amountNodes = nodes.Current.Select(Properties.Settings.Default.Form1099G + "/EntryLINE-4");
                fedWithNodes = nodes.Current.Select(Properties.Settings.Default.Form1099G + "/EntryLINE-5");
                einNodes = nodes.Current.Select(Properties.Settings.Default.Form1099G + "/EntryFEIN");
                formIndices = nodes.Current.Select(Properties.Settings.Default.Form1099G + Properties.Settings.Default.IndexEntry);
                incomeCount = NavigateNodes(incomeCount, 8, nodes, amountNodes, fedWithNodes,
                    formIndices, einNodes, null);

                XPathNavigator node;

                node = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormInterviewSheetPath + "/Entry2--Y");
                // Only Entry2--Y is checked for presence; the rest of the interview entries are
                // read only when it exists. Convert.ToBoolean accepts "True"/"False" text in any
                // case and throws FormatException on other values.
                if (node != null)
                {
                    Tip = Convert.ToBoolean(node.InnerXml);

                    node = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormInterviewSheetPath + "/Entry13-Y");
                    // RentalOrRoyalty ends up as Entry13 OR Entry15: if Entry13 is true its node
                    // is reused, otherwise Entry15 decides, so "False"/"True" gives true and
                    // "False"/"False" gives false.
                    if (!Convert.ToBoolean(node.InnerXml))
                    {
                        node = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormInterviewSheetPath + "/Entry15-Y");
                    }
                    RentalOrRoyalty = Convert.ToBoolean(node.InnerXml);

                    node = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormInterviewSheetPath + "/Entry27-Y");
                    Schedules = Convert.ToBoolean(node.InnerXml);

                    node = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormInterviewSheetPath + "/Entry11-Y");
                    FarmIncomOperation = Convert.ToBoolean(node.InnerXml);

                    node = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormInterviewSheetPath + "/Entry12-Y");
                    FarmIncomeRental = Convert.ToBoolean(node.InnerXml);

                    node = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormInterviewSheetPath + "/Entry9--Y");
                    Alimony = Convert.ToBoolean(node.InnerXml);
                }
            }
            else
            {
                // Placeholder entry under key 0; generateJ skips entries whose Amount is 0, so it
                // writes no lines for it.
                Income income = new Income();
                income.Type = 1;
                income.Tax = 0M;
                income.Amount = 0M;
                income.TaxId = string.Empty;
                this.income.Add(0, income);
            }

        }

        /// <summary>
        /// Adds one Income per node in rootNodes and returns the updated count. The iterators are
        /// treated as parallel lists: each is advanced once per root node, so the n-th amount, tax,
        /// tax id and index all pair with the n-th form. amountNodes and formIndices must be
        /// non-null, while taxNodes, einNodes and penaltyNodes may be null to leave those values
        /// out.
        /// </summary>
        private int NavigateNodes(int incomeCount, int incomeType, XPathNodeIterator rootNodes, XPathNodeIterator amountNodes,
            XPathNodeIterator taxNodes, XPathNodeIterator formIndices, XPathNodeIterator einNodes, XPathNodeIterator penaltyNodes)
        {
            while (rootNodes.MoveNext())
            {
                // Every iterator is advanced before any skip decision, so a skipped form still
                // consumes its values and the next form stays aligned.
                amountNodes.MoveNext();
                if (taxNodes != null)
                {
                    taxNodes.MoveNext();
                }
                if (einNodes != null)
                {
                    einNodes.MoveNext();
                }
                formIndices.MoveNext();                
                if (penaltyNodes != null)
                {
                    penaltyNodes.MoveNext();
                    // A single 1099-R iterator set feeds two passes: type 3 keeps only values
                    // equal to "1" and type 2 keeps everything else, so each form lands in exactly
                    // one of the two types.
                    if (penaltyNodes.Current.Value != "1" && incomeType == 3)
                    {
                        continue;
                    }
                    if (penaltyNodes.Current.Value == "1" && incomeType == 2)
                    {
                        continue;
                    }
                }

                Income income = new Income();
                income.Type = incomeType;
                if (einNodes != null)
                {
                    income.TaxId = einNodes.Current.Value;
                }
                // The count is raised only after the skip checks, so skipped forms take no key;
                // starting from 0, the first stored entry gets key 0 and the call returns 1.
                incomeCount++;
                if (taxNodes != null)
                {
                    // On a malformed number a message box is shown and loading continues, leaving
                    // Tax unset for this entry; an empty value also throws FormatException here.
                    try
                    {
                        income.Tax = Convert.ToDecimal(taxNodes.Current.Value);
                    }
                    catch (FormatException e)
                    {
                        MessageBox.Show(e.Message, "Tax Format Exception");
                    }
                }
                // Same handling as the tax value: a bad amount shows a message box and the entry
                // is still stored without an Amount assigned here, which generateJ treats like any
                // other value.
                try
                {
                    income.Amount = Convert.ToDecimal(amountNodes.Current.Value);
                }
                catch (FormatException e)
                {
                    MessageBox.Show(e.Message, "Income Format Exception");
                }
                income.formNum = formIndices.Current.Value;
                this.income.Add(incomeCount - 1, income);
            }
            return incomeCount;
        }

        #region Accessors

        public bool Tip
        {
            get { return tip; }
            set { tip = value; }
        }
        public bool RentalOrRoyalty
        {
            get { return rentOrRoyalty; }
            set { rentOrRoyalty = value; }
        }
        public bool Schedules
        {
            get { return schedules; }
            set { schedules = value; }
        }
        public bool FarmIncomOperation
        {
            get { return farmIncomeOperation; }
            set { farmIncomeOperation = value; }
        }
        public bool FarmIncomeRental
        {
            get { return farmIncomeRental; }
            set { farmIncomeRental = value; }
        }
        public bool Alimony
        {
            get { return alimony; }
            set { alimony = value; }
        }
        public bool Scholarships
        {
            get { return scholarships; }
            set { scholarships = value; }
        }
        public Dictionary<int, Income> Income
        {
            get { return income; }
            set { income = value; }
        }
        public bool StateLocalTaxRefund
        {
            get { return stateLocalTaxRefund; }
            set { stateLocalTaxRefund = value; }
        }
        public bool DisabilityIncome
        {
            get { return disabilityIncome; }
            set { disabilityIncome = value; }
        }

        #endregion

        /// <summary>
        /// Writes one group of data lines per nonzero income entry, numbered per form kind, and
        /// then writes the interview flags. indices[t] holds the next 1-based instance number for
        /// type t and is raised after each entry of that type. For example, W-2 amounts 500, 0 and
        /// 300 produce instances 1 and 2, because the zero amount is skipped.
        /// </summary>
        public override void generateJ(StringBuilder jText)
        {
            int[] indices = new int[10];
            for (int rep = 0; rep < 10; rep++)
            {
                indices[rep] = 1;
            }

            // Shared by types 6 and 7 so declaration 33 is written once, before the first
            // statement entry of either kind.
            bool declarationPrinted = false;
            foreach (int number in Income.Keys)
            {
                if (Income[number].Amount != 0)
                {
                    string ein = string.Empty;
                    // Remove(2, 1) drops the third character, turning "12-3456789" into
                    // "123456789" for the lookup, while the unmodified TaxId is what gets written.
                    // A non-empty TaxId shorter than three characters makes Remove throw
                    // ArgumentOutOfRangeException; an empty TaxId is looked up as an empty string.
                    if (!string.IsNullOrEmpty(Income[number].TaxId))
                    {
                        ein = Income[number].TaxId.Remove(2, 1);
                    }
                    // A lookup is made for every nonzero entry, including types whose case never
                    // reads einData.
                    EINDataLookup einLookup = new EINDataLookup(new EINDataProvider());
                    EINData einData = einLookup.Lookup(ein);
                    switch (Income[number].Type)
                    {
                        // Types 2 and 3 share indices[2], so regular and line-7 "1" 1099-R entries
                        // are numbered in one sequence; type 3 also sets field 24 on its record.
                        case 2:
                        case 3:
                            createDataLine(jText, 51, indices[2], 13, 0, 0, Income[number].TaxId.ToString());
                            createDataLine(jText, 51, indices[2], 6, 0, 0, Income[number].Amount.ToString());
                            createDataLine(jText, 51, indices[2], 16, 0, 0, Income[number].Tax.ToString());
                            // The record 69 marker is written with instance 1 for each entry, so
                            // several entries of this type repeat the same line.
                            createDataLine(jText, 69, 1, 7, 0, 0, "1");
                            if (Income[number].Type == 3)
                            {
                                createDataLine(jText, 51, indices[2], 24, 0, 0, "1");
                            }
                            // The payer name and address fields are written only when the lookup
                            // finds the stripped tax id; otherwise the record carries just the id,
                            // amount and tax.
                            if (einData.Found)
                            {
                                createDataLine(jText, 51, indices[2], 5, 0, 0, einData.EmployerName);
                                createDataLine(jText, 51, indices[2], 62, 0, 0, einData.CareOfAddress);
                                createDataLine(jText, 51, indices[2], 8, 0, 0, einData.Address);
                                createDataLine(jText, 51, indices[2], 57, 0, 0, einData.Zip);
                                createDataLine(jText, 51, indices[2], 10, 0, 0, einData.City);
                                createDataLine(jText, 51, indices[2], 56, 0, 0, einData.State);
                            }
                            indices[2]++;
                            break;
                        // Type 1 comes from W-2 forms and from the placeholder entry stored when
                        // no data document is loaded.
                        case 1:
                            createDataLine(jText, 47, indices[1], 43, 0, 0, Income[number].Amount.ToString());
                            createDataLine(jText, 47, indices[1], 42, 0, 0, Income[number].Tax.ToString());
                            createDataLine(jText, 47, indices[1], 44, 0, 0, Income[number].TaxId.ToString());
                            createDataLine(jText, 69, 1, 1, 0, 0, "1");
                            if (einData.Found)
                            {
                                createDataLine(jText, 47, indices[1], 37, 0, 0, einData.EmployerName);
                                createDataLine(jText, 47, indices[1], 99, 0, 0, einData.CareOfAddress);
                                createDataLine(jText, 47, indices[1], 40, 0, 0, einData.Address);
                                createDataLine(jText, 47, indices[1], 92, 0, 0, einData.Zip);
                                createDataLine(jText, 47, indices[1], 41, 0, 0, einData.City);
                                createDataLine(jText, 47, indices[1], 91, 0, 0, einData.State);
                            }
                            indices[1]++;
                            break;
                        // Type 5 entries set two record 69 markers, fields 14 and 18, and write
                        // the payer id before the amount and tax.
                        case 5:
                            createDataLine(jText, 50, indices[5], 34, 0, 0, Income[number].TaxId);
                            createDataLine(jText, 50, indices[5], 17, 0, 0, Income[number].Amount.ToString());
                            createDataLine(jText, 50, indices[5], 18, 0, 0, Income[number].Tax.ToString());
                            createDataLine(jText, 69, 1, 14, 0, 0, "1");
                            createDataLine(jText, 69, 1, 18, 0, 0, "1");
                            if (einData.Found)
                            {
                                createDataLine(jText, 50, indices[5], 16, 0, 0, einData.EmployerName);
                                createDataLine(jText, 50, indices[5], 43, 0, 0, einData.CareOfAddress);
                                createDataLine(jText, 50, indices[5], 19, 0, 0, einData.Address);
                                createDataLine(jText, 50, indices[5], 40, 0, 0, einData.Zip);
                                createDataLine(jText, 50, indices[5], 20, 0, 0, einData.City);
                                createDataLine(jText, 50, indices[5], 39, 0, 0, einData.State);
                            }
                            indices[5]++;
                            break;
                        // Schedule C entries write only the amount, since NavigateNodes gives them
                        // no tax or tax id.
                        case 4:
                            createDataLine(jText, 34, indices[4], 7, 0, 0, Income[number].Amount.ToString());
                            createDataLine(jText, 69, 1, 10, 0, 0, "1");
                            createDataLine(jText, 69, 1, 22, 0, 0, "1");
                            indices[4]++;
                            break;
                        case 7:
                            if (!declarationPrinted)
                            {
                                jText.AppendLine(createDeclarationLine(33, 1, 0, 0));
                                declarationPrinted = true;
                            }
                            createDataLine(jText, 11, indices[7], 2, 0, 0, Income[number].Amount.ToString());
                            createDataLine(jText, 11, indices[7], 11, 0, 0, Income[number].Tax.ToString());
                            createDataLine(jText, 69, 1, 3, 0, 0, "1");
                            indices[7]++;
                            break;
                        case 6:
                            if (!declarationPrinted)
                            {
                                jText.AppendLine(createDeclarationLine(33, 1, 0, 0));
                                declarationPrinted = true;
                            }
                            createDataLine(jText, 10, indices[6], 2, 0, 0, Income[number].Amount.ToString());
                            createDataLine(jText, 10, indices[6], 10, 0, 0, Income[number].Tax.ToString());
                            createDataLine(jText, 69, 1, 3, 0, 0, "1");
                            indices[6]++;
                            break;
                        case 8:
                            // Unlike the other types, this record 69 line uses the running
                            // instance number instead of 1, and the data goes to record 218.
                            createDataLine(jText, 69, indices[8], 8, 0, 0, "1");
                            createDataLine(jText, 218, indices[8], 5, 0, 0, Income[number].Amount.ToString());
                            createDataLine(jText, 218, indices[8], 6, 0, 0, Income[number].Tax.ToString());
                            createDataLine(jText, 218, indices[8], 9, 0, 0, Income[number].TaxId);
                            indices[8]++;
                            break;
                        // The constructor never assigns types 9 or 10, so these cases only run for
                        // entries placed through the Income setter.
                        case 9:
                            createDataLine(jText, 69, 1, 16, 0, 0, "1");
                            indices[9]++;
                            break;
                        // Type 10 writes to instance 1 of record 134 and raises no counter, so
                        // several type-10 entries write to the same instance.
                        case 10:
                            createDataLine(jText, 69, 1, 4, 0, 0, "1");
                            createDataLine(jText, 134, 1, 44, 0, 0, Income[number].Amount.ToString());
                            createDataLine(jText, 134, 1, 55, 0, 0, Income[number].Tax.ToString());
                            break;
                    }
                }
            }
            // The flag lines use the createDataLine overload that returns a line, which is
            // appended here. They are written once, after all income entries, in this fixed order;
            // Scholarships and DisabilityIncome produce no output.
            if (Tip)
            {
                jText.AppendLine(createDataLine(69, 1, 2, 0, 0, "1"));
            }
            if (Alimony)
            {
                jText.AppendLine(createDataLine(69, 1, 9, 0, 0, "1"));
            }
            if (StateLocalTaxRefund)
            {
                jText.AppendLine(createDataLine(69, 1, 44, 0, 0, "1"));
            }
            // Rental or royalty income writes both a declaration for record 38 and the record 69
            // marker for field 13.
            if (RentalOrRoyalty)
            {
                jText.AppendLine(createDeclarationLine(38, 1, 0, 0));
                jText.AppendLine(createDataLine(69, 1, 13, 0, 0, "1"));
            }
            if (Schedules)
            {
                jText.AppendLine(createDeclarationLine(97, 1, 0, 0));
            }
            if (FarmIncomOperation)
            {
                jText.AppendLine(createDeclarationLine(41, 1, 0, 0));
            }
            if (FarmIncomeRental)
            {
                jText.AppendLine(createDeclarationLine(74, 1, 0, 0));
            }
        }
    }
}
