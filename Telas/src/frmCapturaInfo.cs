/*
 * Shows an input dialog that collects either one text or decimal value, or a start/end date pair,
 * depending on the InfoTipo passed to the constructor. The constructor hides the controls the
 * chosen kind does not use. The OK button copies the control values into fields, exposed through
 * the public properties, and sets Confirma before closing. Enter triggers OK only while the text
 * box is visible, and Escape closes without confirming.
 */
using CustomControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#nullable disable
namespace Telas;

public class frmCapturaInfo : FormCustom
{
  private bool confirma;
  private string texto;
  private decimal numero;
  private DateTime dateTime1;
  private DateTime dateTime2;
  private frmCapturaInfo.InfoTipo tipo;
  private IContainer components;
  private Label lblInfo1;
  private MaskedTextBox textBox;
  private SplitContainer splitContainer1;
  private DateTimePicker dateTimePicker2;
  private DateTimePicker dateTimePicker1;
  private Button button1;
  private Label lblInfo2;

  public bool Confirma
  {
    get => this.confirma;
    set => this.confirma = value;
  }

  public string Texto
  {
    get => this.texto;
    set => this.texto = value;
  }

  public decimal Numero
  {
    get => this.numero;
    set => this.numero = value;
  }

  public DateTime DateTime1
  {
    get => this.dateTime1;
    set => this.dateTime1 = value;
  }

  public DateTime DateTime2
  {
    get => this.dateTime2;
    set => this.dateTime2 = value;
  }

  public frmCapturaInfo(string info)
    : this(info, frmCapturaInfo.InfoTipo.Texto)
  {
  }

  public frmCapturaInfo(string info, frmCapturaInfo.InfoTipo tipo)
  {
    this.InitializeComponent();
    this.tipo = tipo;
    this.Text = info + " - Pallas";
    this.lblInfo1.Text = info + ":";
    // The splitter is placed just past the prompt label, so the input column starts to the right
    // of it.
    this.splitContainer1.SplitterDistance = this.lblInfo1.Width + this.lblInfo1.Location.X;
    switch (tipo)
    {
      case frmCapturaInfo.InfoTipo.Data:
        this.lblInfo1.Text = "Inicio:";
        this.lblInfo2.Text = "Fim:";
        this.textBox.Visible = false;
        break;
      case frmCapturaInfo.InfoTipo.Texto:
      case frmCapturaInfo.InfoTipo.Decimal:
        Label lblInfo2 = this.lblInfo2;
        bool flag1;
        // This chained assignment hides both date pickers and the second label for the
        // single-value kinds.
        this.dateTimePicker1.Visible = flag1 = this.dateTimePicker2.Visible = false;
        lblInfo2.Visible = flag1;
        break;
    }
  }

  private void button1_Click(object sender, EventArgs e)
  {
    // If parsing fails, the text box is cleared and the dialog stays open. TryParse writes
    // straight into numero, so numero holds 0 after a failed attempt.
    if (this.tipo == frmCapturaInfo.InfoTipo.Decimal && !decimal.TryParse(this.textBox.Text, out this.numero))
    {
      this.textBox.Clear();
    }
    else
    {
      // Every control is copied whatever the kind, so callers should read only the properties that
      // match tipo.
      this.confirma = true;
      this.texto = this.textBox.Text;
      this.dateTime1 = this.dateTimePicker1.Value;
      this.dateTime2 = this.dateTimePicker2.Value;
      this.Close();
    }
  }

  private void frmCapturaInfo_KeyDown(object sender, KeyEventArgs e)
  {
    // In Data mode the text box is hidden, so Enter does nothing there and OK has to be clicked.
    if (e.KeyCode == Keys.Return && this.textBox.Visible)
    {
      this.button1.PerformClick();
    }
    else
    {
      if (e.KeyCode != Keys.Escape)
        return;
      // Closing here leaves confirma false, because only the OK path sets it.
      this.Close();
    }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.lblInfo1 = new Label();
    this.textBox = new MaskedTextBox();
    this.splitContainer1 = new SplitContainer();
    this.button1 = new Button();
    this.dateTimePicker2 = new DateTimePicker();
    this.dateTimePicker1 = new DateTimePicker();
    this.lblInfo2 = new Label();
    this.splitContainer1.Panel1.SuspendLayout();
    this.splitContainer1.Panel2.SuspendLayout();
    this.splitContainer1.SuspendLayout();
    this.SuspendLayout();
    this.lblInfo1.Anchor = AnchorStyles.Left;
    this.lblInfo1.AutoSize = true;
    this.lblInfo1.Font = new Font("Microsoft Sans Serif", 16f);
    this.lblInfo1.Location = new Point(12, 39);
    this.lblInfo1.Name = "lblInfo1";
    this.lblInfo1.Size = new Size(68, 26);
    this.lblInfo1.TabIndex = 0;
    this.lblInfo1.Text = "NCM:";
    this.textBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
    this.textBox.Font = new Font("Microsoft Sans Serif", 26.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.textBox.Location = new Point(3, 24);
    this.textBox.Name = "textBox";
    this.textBox.Size = new Size(489, 47);
    this.textBox.TabIndex = 2;
    this.splitContainer1.Dock = DockStyle.Fill;
    this.splitContainer1.Location = new Point(0, 0);
    this.splitContainer1.Name = "splitContainer1";
    this.splitContainer1.Panel1.Controls.Add((Control) this.lblInfo2);
    this.splitContainer1.Panel1.Controls.Add((Control) this.lblInfo1);
    this.splitContainer1.Panel2.Controls.Add((Control) this.button1);
    this.splitContainer1.Panel2.Controls.Add((Control) this.dateTimePicker2);
    this.splitContainer1.Panel2.Controls.Add((Control) this.dateTimePicker1);
    this.splitContainer1.Panel2.Controls.Add((Control) this.textBox);
    this.splitContainer1.Size = new Size(610, 164);
    this.splitContainer1.SplitterDistance = 102;
    this.splitContainer1.TabIndex = 3;
    this.splitContainer1.TabStop = false;
    this.button1.Anchor = AnchorStyles.Right;
    this.button1.Font = new Font("Microsoft Sans Serif", 26.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.button1.Location = new Point(391, 77);
    this.button1.Name = "button1";
    this.button1.Size = new Size(101, 67);
    this.button1.TabIndex = 5;
    this.button1.Text = "OK";
    this.button1.UseVisualStyleBackColor = true;
    this.button1.Click += new EventHandler(this.button1_Click);
    this.dateTimePicker2.Anchor = AnchorStyles.Left;
    this.dateTimePicker2.CustomFormat = "dd/MM/yyyy";
    this.dateTimePicker2.Font = new Font("Microsoft Sans Serif", 26.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.dateTimePicker2.Format = DateTimePickerFormat.Custom;
    this.dateTimePicker2.Location = new Point(3, 95);
    this.dateTimePicker2.Name = "dateTimePicker2";
    this.dateTimePicker2.Size = new Size(202, 47);
    this.dateTimePicker2.TabIndex = 4;
    this.dateTimePicker1.Anchor = AnchorStyles.Left;
    this.dateTimePicker1.CustomFormat = "dd/MM/yyyy";
    this.dateTimePicker1.Font = new Font("Microsoft Sans Serif", 26.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
    this.dateTimePicker1.Location = new Point(3, 24);
    this.dateTimePicker1.Name = "dateTimePicker1";
    this.dateTimePicker1.Size = new Size(202, 47);
    this.dateTimePicker1.TabIndex = 3;
    this.lblInfo2.Anchor = AnchorStyles.Left;
    this.lblInfo2.AutoSize = true;
    this.lblInfo2.Font = new Font("Microsoft Sans Serif", 16f);
    this.lblInfo2.Location = new Point(12, 103);
    this.lblInfo2.Name = "lblInfo2";
    this.lblInfo2.Size = new Size(68, 26);
    this.lblInfo2.TabIndex = 1;
    this.lblInfo2.Text = "NCM:";
    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new Size(610, 164);
    this.Controls.Add((Control) this.splitContainer1);
    this.KeyPreview = true;
    this.Name = nameof (frmCapturaInfo);
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "Novo NCM - Pallas";
    this.KeyDown += new KeyEventHandler(this.frmCapturaInfo_KeyDown);
    this.splitContainer1.Panel1.ResumeLayout(false);
    this.splitContainer1.Panel1.PerformLayout();
    this.splitContainer1.Panel2.ResumeLayout(false);
    this.splitContainer1.Panel2.PerformLayout();
    this.splitContainer1.ResumeLayout(false);
    this.ResumeLayout(false);
  }

  public enum InfoTipo
  {
    /// <summary>
    /// Texto is the kind used when only a prompt is passed to the constructor.
    /// </summary>
    Texto,
    Data,
    Decimal,
  }
}
