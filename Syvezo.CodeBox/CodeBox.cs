/*
 * Wraps a RichTextBox in a container control that colours source text token by token and
 * re-indents it as it is edited. A LanguageParser, set from outside, lexes the text. RecolorLines
 * colours each token from the Colors map and records each line's indent depth and comment or
 * string context in the Info array, which is meant to hold one entry per text line. Redent then
 * rewrites each line's leading whitespace from that depth. The inner box's selection and text
 * handlers compare the selection before and after an edit to add or drop Info entries and pick the
 * lines to recolour, while isRecoloring keeps the control's own selections and edits from being
 * handled as user edits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Syvezo.CodeBox
{
    public class CodeBox : ContainerControl
    {
        /// <summary>
        /// Window message that turns a window's drawing on or off; Paused sends it while many
        /// selections are made.
        /// </summary>
        private const int WM_SETREDRAW = 11;

        /// <summary>
        /// Kind of token a line begins inside of, taken from the token whose line break starts the
        /// line. Whitespace means the line starts outside any comment or string; only such lines
        /// are used as lexing restart points and only they are re-indented.
        /// </summary>
        public enum LineContext
        {
            Unknown,
            Comment,
            String,
            Whitespace
        }

        /// <summary>
        /// Snapshot of a selection and the lines its two ends fall on; Next holds the latest one
        /// and Previous the one before it.
        /// </summary>
        private class Selection
        {
            public int Start = 1;
            public int Length = 0;
            public int StartLine = 0;
            public int EndLine = 0;
            public string Value
            {
                get {
                    return Start.ToString() + "|" + Length.ToString() + "|" + StartLine.ToString() + "|" + EndLine.ToString(); 
                }
                set
                {
                    string[] v = value.Split('|');
                    if (v.Length != 4) { throw new Exception("Four entries required for String assignment"); }
                    Start = Convert.ToInt32(v[0]);
                    Length = Convert.ToInt32(v[1]);
                    StartLine = Convert.ToInt32(v[2]);
                    EndLine = Convert.ToInt32(v[3]);
                }

            }
        }

        /// <summary>
        /// Per-line state written by RecolorLines and read by Redent, stored in Info at the same
        /// index as its text line.
        /// </summary>
        private class LineInfo
        {
            /// <summary>
            /// Indent level in effect at the start of the line; -1 means not yet computed, and
            /// Redent gives such a line no indent.
            /// </summary>
            public int Depth = -1;
            public LineContext Context = LineContext.Unknown;
            /// <summary>
            /// 1 when the line holds an outdent token, so Redent places the line itself one level
            /// shallower than Depth.
            /// </summary>
            public int Outdent = 0;
            /// <summary>
            /// Set when RecolorLines changes Depth, cleared when Redent visits the line.
            /// </summary>
            public bool Changed = false;
        }

        /// <summary>
        /// Maps the parser's token type names to colours; RecolorLines looks up each token's Type
        /// here, and a type with no entry is drawn in the "error" colour, underlined.
        /// </summary>
        public class ColorWay : Dictionary<string, Color>
        {
            /// <summary>
            /// Starts with the six entries Clear puts back plus number and string, eight in all.
            /// </summary>
            public ColorWay()
                : base()
            {
                Clear();
                Add("number", Color.Black);
                Add("string", Color.Black);
            }

            /// <summary>
            /// Hides Dictionary.Clear: instead of emptying the map it leaves just the six base
            /// entries, so "error" and the other base keys are still present afterwards.
            /// </summary>
            public new void Clear()
            {
                base.Clear();
                Add("identifier", Color.Black);
                Add("whitespace", Color.Black);
                Add("keyword", Color.DarkBlue);
                Add("operator", Color.DarkBlue);
                Add("comment", Color.DarkGreen);
                Add("error", Color.Red);
            }

            /// <summary>
            /// The six base keys are reset to their default colours rather than removed, matched in
            /// any case but written under the lower-case key; any other key is removed under the
            /// exact key given.
            /// </summary>
            new public void Remove(string key)
            {
                switch (key.ToLower())
                {
                    case "identifier":
                    case "whitespace":
                        this[key.ToLower()] = Color.Black;
                        break;
                    case "keyword":
                    case "operator":
                        this[key.ToLower()] = Color.DarkBlue;
                        break;
                    case "comment":
                        this[key.ToLower()] = Color.DarkGreen;
                        break;
                    case "error":
                        this[key.ToLower()] = Color.Red;
                        break;
                    default:
                        base.Remove(key);
                        break;
                }
            }

        }

        /// <summary>
        /// Read on every recolour, so a changed colour shows only once the lines are recoloured.
        /// </summary>
        public ColorWay Colors = new ColorWay();

        private RichTextBox InnerBox = new RichTextBox();
        /// <summary>
        /// BaseFont and ErrorFont form a pair: the Font setter rebuilds both, and ErrorFont is the
        /// underlined form used for tokens with no colour entry.
        /// </summary>
        private Font BaseFont = new Font("Courier New", 10);
        private Font ErrorFont = new Font("Courier New", 10, FontStyle.Underline);

        /// <summary>
        /// Updated only by InnerBox_SelectionChanged outside recolouring; InnerBox_TextChanged
        /// reads Previous as the selection before an edit and Next as the one after.
        /// </summary>
        private Selection Previous = new Selection();
        private Selection Next = new Selection();
        /// <summary>
        /// One entry per line of the inner box, indexed by line number; InsertLines and RemoveLines
        /// shift it as lines are added or removed.
        /// </summary>
        private LineInfo[] Info = new LineInfo[0];

        /// <summary>
        /// With no parser set, RecolorLines returns at once and lines keep their Info defaults.
        /// </summary>
        public LanguageParser Parser;

        /// <summary>
        /// True while the control itself changes the text or selection, so the inner box's handlers
        /// skip their bookkeeping for those changes.
        /// </summary>
        private bool isRecoloring = false;
        private bool isPaused = false;

        private bool autoIndent = true;
        /// <summary>
        /// Set by a selection change that leaves the line or spans lines, and consumed by the next
        /// text change, which then re-indents the whole text.
        /// </summary>
        private bool redentPending = false;

        private IContainer components = null;

        /// <summary>
        /// Raised from the inner box's handlers with the inner box as sender; GotFocus and
        /// LostFocus pass on the sender of the container's own focus events.
        /// </summary>
        public event KeyEventHandler KeyDown;
        public event EventHandler SelectionChanged;
        public event EventHandler TextChanged;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;

        /// <summary>
        /// The inner box fills the container, does not wrap lines and takes the base font; making
        /// it the active control sends focus to it.
        /// </summary>
        public CodeBox()
            : base()
        {
            base.GotFocus += new EventHandler(CodeBox_GotFocus);
            base.LostFocus += new EventHandler(CodeBox_LostFocus);
            this.Controls.Add(InnerBox);
            InnerBox.Location = new Point(0, 0);
            InnerBox.Dock = DockStyle.Fill;
            InnerBox.WordWrap = false;
            InnerBox.Font = BaseFont;
            InnerBox.KeyDown += new KeyEventHandler(InnerBox_KeyDown);
            InnerBox.SelectionChanged += new EventHandler(InnerBox_SelectionChanged);
            InnerBox.TextChanged += new EventHandler(InnerBox_TextChanged);
            this.ActiveControl = InnerBox;
        }

        /// <summary>
        /// Focus that lands on the container is passed to the inner box before the event is raised.
        /// </summary>
        private void CodeBox_GotFocus(object sender, EventArgs e)
        {
            InnerBox.Select();
            if (GotFocus != null) { GotFocus(sender, e); }
        }

        private void CodeBox_LostFocus(object sender, EventArgs e)
        {
            if (LostFocus != null) { LostFocus(sender, e); }
        }

        new public bool AutoIndent
        {
            get { return autoIndent; }
            set { autoIndent = value; }
        }

        new public BorderStyle BorderStyle
        {
            get { return InnerBox.BorderStyle; }
            set { InnerBox.BorderStyle = value; }
        }

        new public Cursor Cursor
        {
            get { return InnerBox.Cursor; }
            set { InnerBox.Cursor = value; }
        }

        new public bool DetectUrls
        {
            get { return InnerBox.DetectUrls; }
            set { InnerBox.DetectUrls = value; }
        }

        /// <summary>
        /// The given font's style is dropped, so BaseFont is always regular and ErrorFont its
        /// underlined form.
        /// </summary>
        new public Font Font
        {
            get { return BaseFont; }
            set { BaseFont = new Font(value, FontStyle.Regular); ErrorFont = new Font(BaseFont, FontStyle.Underline); InnerBox.Font = BaseFont; }
        }

        /// <summary>
        /// Setting true shows the wait cursor and asks for drawing of the inner box to stop;
        /// setting false turns drawing back on, repaints and restores the I-beam. Both sides call
        /// Application.DoEvents, which runs queued messages, and with them other handlers, in the
        /// middle of a recolour or re-indent.
        /// </summary>
        protected bool Paused
        {
            get { return isPaused; }
            set
            {
                isPaused = value;
                if (value)
                {
                    InnerBox.Cursor = Cursors.WaitCursor;
                    SendMessage(InnerBox.Handle, WM_SETREDRAW, false, 0);
                    Application.DoEvents();
                }
                else
                {
                    SendMessage(InnerBox.Handle, WM_SETREDRAW, true, 0);
                    InnerBox.Refresh();
                    Application.DoEvents();
                    InnerBox.Cursor = Cursors.IBeam;
                }
            }
        }

        new public RichTextBoxScrollBars ScrollBars
        {
            get { return InnerBox.ScrollBars; }
            set { InnerBox.ScrollBars = value; }
        }

        new public void Select()
        {
            InnerBox.Select();
        }

        new public void Select(int start, int length)
        {
            InnerBox.Select(start, length);
        }

        new public string Text
        {
            get { return InnerBox.Text; }
            set
            {
                isRecoloring = true;
                InnerBox.Text = value;
                InnerBox.Select(0, 0);
                isRecoloring = false;
                Array.Resize(ref Info, InnerBox.Lines.Length);
                for (int i = 0; i < Info.Length; ++i)
                {
                    Info[i] = new LineInfo();
                }
                RecolorLines(0);
                Redent(0);
            }
        }

        /// <summary>
        /// Always false, matching the WordWrap the constructor sets on the inner box.
        /// </summary>
        new public bool WordWrap { get { return false; } }

        /// <summary>
        /// An EndLine of -1 means up to the last line.
        /// </summary>
        private void RecolorLines(int StartLine)
        {
            RecolorLines(StartLine, -1);
        }

        /// <summary>
        /// Lexes from the start of StartLine to the end of the text and colours each token, keeping
        /// Depth, Context and Outdent in Info for every line it passes. It does not stop at EndLine
        /// while the line reached got a new context or depth, since later lines depend on it.
        /// Scroll position and selection are saved and restored, and isRecoloring stays set
        /// throughout so its own selections are not taken as user edits. Throws if the range lies
        /// outside the text.
        /// </summary>
        private void RecolorLines(int StartLine, int EndLine)
        {
            int i,SStart,SLength,TopLine;
            int Offset = 0;
            int Depth = 0;
            LineContext TokenContext = LineContext.Whitespace;
            LineContext Context = LineContext.Unknown;
            bool shifted;

            if (InnerBox.Lines.Length == 0) return;
            if (Parser == null) return;

            if (EndLine < 0) { EndLine = InnerBox.Lines.Length-1; }
            if (StartLine < 0 || EndLine < StartLine || EndLine >= InnerBox.Lines.Length)
            {
                throw new Exception("Range outside scope");
            }

            // Moves the start up to a line that begins outside a comment or string.
            while ((StartLine > 0) && (Info[StartLine].Context != LineContext.Whitespace))
            {
                StartLine--;
            }

            // Top visible line, found from the character at the box's top-left corner, so the view
            // can be scrolled back after the colouring selections move it.
            TopLine = InnerBox.GetLineFromCharIndex(InnerBox.GetCharIndexFromPosition(new Point(0,0)));

            i = StartLine;
            Offset = InnerBox.GetFirstCharIndexFromLine(i);

            // Depth carries over from the stored state of the starting line; an unset depth of -1
            // counts as 0.
            if (Info[i].Depth > 0)
            {
                Depth = Info[i].Depth;
            }

            SStart = InnerBox.SelectionStart;
            SLength = InnerBox.SelectionLength;

            isRecoloring = true;

            // The parser sees only the text from the start line on, so Offset tracks each token's
            // position in the full text.
            Parser.Source = InnerBox.Text.Substring(Offset);

            Paused = true;
            
            shifted = false;

            while (!Parser.IsFinished && ((i <= EndLine) || (Context != Info[i].Context) || shifted))
            {
                Token temp = Parser.LexNext();

                // An outdent token lowers the depth, never below 0, and marks its own line so
                // Redent sets that line one level shallower; an indent token raises the depth,
                // which is stored on lines from the next line break on.
                if (Parser.Language.Outdents.ContainsKey(temp.Value))
                {
                    Depth--;
                    if (Depth < 0) { Depth = 0; }
                    Info[i].Outdent = 1;
                }

                if (Parser.Language.Indents.ContainsKey(temp.Value))
                {
                    Depth++;
                }

                // A token holding line breaks moves i down one line per break; each new line takes
                // the token's type as its starting context, so lines inside a multi-line comment
                // or string become Comment or String, and a line after a whitespace break becomes
                // Whitespace.
                if (temp.Value.IndexOf("\n") > -1)
                {
                    string token = temp.Value;
                    int p = token.IndexOf("\n");
                    // Reset per token, so it reports whether any line this token moved into got a
                    // new depth.
                    shifted = false;
                    switch (temp.Type)
                    {
                        case "comment":
                            TokenContext = LineContext.Comment;
                            break;
                        case "whitespace":
                            TokenContext = LineContext.Whitespace;
                            break;
                        case "string":
                            TokenContext = LineContext.String;
                            break;
                        default:
                            TokenContext = LineContext.Unknown;
                            break;
                    }

                    while (p > -1)
                    {
                        i++;
                        // Context keeps the line's old value so the loop condition can tell
                        // whether it changed.
                        Context = Info[i].Context;
                        if (TokenContext != Info[i].Context)
                        {
                            Info[i].Context = TokenContext;
                        }
                        if (Info[i].Depth != Depth)
                        {
                            shifted = true;
                            Info[i].Depth = Depth;
                            Info[i].Changed = true;
                        }
                        // A line that the pass stops at keeps its outdent, since its tokens are
                        // not read again.
                        if ((i <= EndLine) || (Context != Info[i].Context) || shifted)
                        {
                            Info[i].Outdent = 0;
                        }
                        p = token.IndexOf("\n", p + 1);
                    }
                }

                // The token is coloured by selecting its span and setting the selection's colour
                // and font, one line at a time: the line breaks keep their format, since under Mono
                // a formatted line break puts a click past the end of its line after the break.
                int pieceStart = Offset;
                foreach (string piece in temp.Value.Split('\n'))
                {
                    if (piece.Length > 0)
                    {
                        InnerBox.Select(pieceStart, piece.Length);

                        // Looking up a type with no entry throws, so such tokens fall into the
                        // catch and are shown in the error colour, underlined.
                        try
                        {
                            InnerBox.SelectionColor = Colors[temp.Type];
                            InnerBox.SelectionFont = BaseFont;
                        }
                        catch
                        {
                            InnerBox.SelectionColor = Colors["error"];
                            InnerBox.SelectionFont = ErrorFont;
                        }
                    }
                    // The +1 steps over the '\n' that Split removed: for a token "ab\ncd" at
                    // offset 10, pieces are selected at 10 and 13, each 2 long, and Offset then
                    // moves on by 5.
                    pieceStart += piece.Length + 1;
                }
                Offset += temp.Value.Length;

                TokenContext = LineContext.Whitespace;
            }

            Application.DoEvents();
            Paused = false;

            // Selecting the first character of the saved top line scrolls the view back there
            // before the saved selection is restored.
            InnerBox.Select(InnerBox.GetFirstCharIndexFromLine(TopLine), 0);
            InnerBox.Focus();

            InnerBox.Select(SStart, SLength);
            isRecoloring = false;

        }

        /// <summary>
        /// An EndLine of -1 means up to the last line.
        /// </summary>
        private void Redent(int StartLine)
        {
            Redent(StartLine, -1);
        }

        /// <summary>
        /// Rewrites the leading spaces and tabs of each line that starts outside a comment or
        /// string to two spaces per level of Depth less Outdent; other lines are left as they are.
        /// It goes past EndLine as long as the line just handled changed length, and stops at a
        /// line it leaves alone. Does nothing with AutoIndent off; restores scroll position and
        /// selection like RecolorLines, moving the saved selection start by the change when it lay
        /// on an edited line.
        /// </summary>
        private void Redent(int StartLine, int EndLine)
        {

            int i, SStart, SLength;
            int Shift = 0;
            int TopLine = 0;

            if (InnerBox.Lines.Length == 0) return;
            if (!autoIndent) return;

            if (EndLine < 0) { EndLine = InnerBox.Lines.Length - 1; }
            if (StartLine < 0 || EndLine < StartLine || EndLine >= InnerBox.Lines.Length)
            {
                throw new Exception("Range outside scope");
            }

            SStart = InnerBox.SelectionStart;
            SLength = InnerBox.SelectionLength;

            TopLine = InnerBox.GetLineFromCharIndex(InnerBox.GetCharIndexFromPosition(new Point(0, 0)));

            i = StartLine;

            isRecoloring = true;

            Paused = true;

            do
            {
                if (Info[i].Context == LineContext.Whitespace)
                {
                    int Offset = InnerBox.GetFirstCharIndexFromLine(i);
                    if (Offset < 0)
                    {
                        Offset = 0;
                    }
                    string s = "";
                    // Depth 2 with Outdent 1 gives one level, two spaces; a result of 0 or below,
                    // as with the unset depth -1, gives no indent.
                    int newdepth = Info[i].Depth - Info[i].Outdent;
                    if (newdepth > 0)
                    {
                        s = s.PadLeft(2 * newdepth, ' ');
                    }
                    else
                    {
                        s = "";
                    }

                    string RawLine = InnerBox.Lines[i];
                    string CookedLine = RawLine;
                    int Finish = Offset + RawLine.Length;

                    CookedLine = s + CookedLine.TrimStart(' ', '\t');
                    // s.Length - Shift works out to the length of the old leading whitespace: for
                    // a line of a tab, two spaces and x at depth 2, s is four spaces, Shift is 1,
                    // and the three old characters are selected for replacement.
                    Shift = CookedLine.Length - RawLine.Length;
                    if (CookedLine != RawLine)
                    {
                        // Only the leading spaces and tabs are replaced.
                        InnerBox.Select(Offset, s.Length - Shift);
                        InnerBox.SelectedText = s;
                        if ((SStart >= Offset) && (SStart <= Finish))
                        {
                            SStart += Shift;
                        }
                    }

                    // Changed is cleared only on lines Redent actually visits.
                    Info[i].Changed = false;
                }
                else
                {
                    Shift = 0;
                }
                ++i;
            } while ((i < Info.Length) && ((i <= EndLine) || (Shift != 0)));

            Application.DoEvents();
            Paused = false;

            InnerBox.Select(InnerBox.GetFirstCharIndexFromLine(TopLine), 0);
            InnerBox.Focus();
            InnerBox.Select(SStart, SLength);
            isRecoloring = false;
        }

        /// <summary>
        /// Opens Count fresh entries at Start in Info, moving later entries down; a negative Count
        /// removes instead. For 5 entries, Start 2 and Count 2, the array grows to 7, entries 2 to
        /// 4 move to 4 to 6 and new entries fill 2 and 3. Start may equal the length to append;
        /// outside 0 to Length it throws.
        /// </summary>
        private void InsertLines(int Start, int Count)
        {
            if (Count == 0) return;
            if (Count < 0) { RemoveLines(Start, -Count); }
            else
            {
                if ((Start < 0) || (Start > Info.Length))
                {
                    throw new Exception("Cannot insert entries outside of the array");
                }

                Array.Resize(ref Info, Info.Length + Count);
                // Array.Copy handles an overlapping source and destination in the same array, so
                // entries are not overwritten before they move.
                Array.Copy(Info, Start, Info, Start + Count, Info.Length - Start - Count);
                for (int i = Start; i < Start + Count; ++i)
                {
                    Info[i] = new LineInfo();
                }
            }
        }

        /// <summary>
        /// Drops Count entries from Start by sliding the later ones up and then shrinking the
        /// array; a negative Count inserts instead, and a range past the end throws.
        /// </summary>
        private void RemoveLines(int Start, int Count)
        {
            if (Count == 0) return;
            if (Count < 0) { InsertLines(Start, -Count); }
            else
            {
                if ((Start < 0) || ((Start + Count) > Info.Length))
                {
                    throw new Exception("Cannot remove entries outside of the array");
                }

                Array.Copy(Info, Start + Count, Info, Start, Info.Length - Start - Count);
                Array.Resize(ref Info, Info.Length - Count);
            }
        }

        /// <summary>
        /// Builds a window message from the arguments, turning the bool into 0 or 1, and hands it
        /// to this control's DefWndProc; the return value is always 0.
        /// </summary>
        private int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam)
        {
            IntPtr _wParam = new IntPtr(Convert.ToInt32(wParam));
            IntPtr _lParam = new IntPtr(lParam);
            Message m = Message.Create(hWnd, wMsg, _wParam, _lParam);

            DefWndProc(ref m);
            return 0;
        }

        /// <summary>
        /// Ctrl+Z is marked handled and its key press suppressed before the inner box acts on it;
        /// listeners still get the event, with Handled set.
        /// </summary>
        private void InnerBox_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Z) && (e.Control == true))
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            if (KeyDown != null) KeyDown(sender, e);
        }

        /// <summary>
        /// Outside recolouring, the old latest snapshot becomes Previous and the new selection
        /// becomes Next with the lines of both its ends. A redent is wanted when the selection
        /// start moved to another line or the selection spans lines; staying on one line clears the
        /// request. SelectionChanged is raised every time, during recolouring too.
        /// </summary>
        private void InnerBox_SelectionChanged(object sender, EventArgs e)
        {
            if (!isRecoloring)
            {
                Previous.Value = Next.Value;
                Next.Start = InnerBox.SelectionStart;
                Next.Length = InnerBox.SelectionLength;
                Next.StartLine = InnerBox.GetLineFromCharIndex(Next.Start);
                Next.EndLine = InnerBox.GetLineFromCharIndex(Next.Start + Next.Length);

                if ((Previous.StartLine != Next.StartLine) || (Next.StartLine != Next.EndLine))
                {
                    redentPending = true;
                }
                else
                {
                    redentPending = false;
                }
            }

            if (SelectionChanged != null) SelectionChanged(sender, e);
        }

        private void InnerBox_TextChanged(object sender, EventArgs e)
        {
            if (!isRecoloring)
            {
                int Diff = InnerBox.Lines.Length - Info.Length;

                if (Previous.Length > 0)
                {
                    // A Change or replacement has been made.
                    if (Previous.EndLine > Previous.StartLine)
                    {
                        // Something has been removed.
                        RemoveLines(Previous.StartLine+1, Previous.EndLine-Previous.StartLine);
                    }
                    if (Next.StartLine > Previous.StartLine)
                    {
                        // Something has been inserted
                        InsertLines(Previous.StartLine + 1, Next.StartLine - Previous.StartLine);
                    }
                    // Recolouring starts where the replaced selection began and runs at least to
                    // the caret's new line.
                    RecolorLines(Previous.StartLine,Next.StartLine);
                }
                else
                {
                    if (Next.StartLine > Previous.StartLine)
                    {
                        // The user pressed enter.
                        InsertLines(Previous.StartLine + 1, Diff);
                        RecolorLines(Previous.StartLine, Next.StartLine);
                    }
                    else if (Next.StartLine < Previous.StartLine)
                    {
                        // The user pressed backspace.
                        RemoveLines(Next.StartLine + 1, -Diff);
                        RecolorLines(Next.StartLine, Previous.StartLine);
                    }
                    else
                    {
                        if (InnerBox.Lines.Length < Info.Length)
                        {
                            // Something was deleted then undone.
                            RemoveLines(Previous.StartLine + 1, -Diff);
                            RecolorLines(Previous.StartLine, Previous.StartLine);
                        }
                        // This line needs to be recolored
                        else
                        {
                            RecolorLines(Previous.StartLine, Previous.StartLine);
                        }
                    }
                }

                if (redentPending)
                {
                    Redent(0);
                    redentPending = false;
                }
                if (TextChanged != null) TextChanged(sender, e);    
            }
        }

        /// <summary>
        /// Disposes the designer container, when there is one, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
