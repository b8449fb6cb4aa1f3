/*
 * Custom-painted WinForms controls that all draw the same way: each OnPaint clears to
 * Tema.FundoAtras, turns on smoothing, builds a rounded path with Tema.Arredondado, then fills and
 * outlines it. Cartao is a container that copies its fill color onto Label and ChatView children,
 * both when they are added and when CorFundo changes. Botao keeps hover, press and key state in
 * fields that its input overrides set, and repaints on each change. CaixaTexto wraps a borderless
 * TextBox, places it inside the chip on each layout pass and turns its vertical scroll bar on or
 * off as the text grows. Pilula and CartaoStatus hold text and colors that Definir sets before it
 * calls Invalidate.
 */
using System.ComponentModel;

namespace AcessoRemoto.Cliente;

/// <summary>
/// Cartão branco com borda e cantos arredondados — o bloco básico de toda a interface.
/// Pinta com buffer duplo para evitar o "pisca" ao redimensionar.
/// </summary>
internal sealed class Cartao : Panel
{
    /// <summary>
    /// The fill color lives here, not in BackColor, which the constructor sets to Tema.Fundo;
    /// OnPaint fills the rounded shape with this value.
    /// </summary>
    private Color _corFundo = Tema.Cartao;
    private Color _corBorda = Tema.Borda;

    /// <summary>
    /// Hidden keeps the designer from writing Raio into generated code. OnPaint passes it through
    /// Tema.Px before it reaches the path.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float Raio { get; set; } = 14;

    public Cartao()
    {
        // With UserPaint and AllPaintingInWmPaint, all drawing happens in OnPaint, into the double
        // buffer. ResizeRedraw repaints the whole control on resize, so the corners are redrawn at
        // the new size.
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        BackColor = Tema.Fundo;
        // The padding keeps docked children 18 pixels clear of the border and corners.
        Padding = new Padding(18);
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Color CorFundo
    {
        get => _corFundo;
        set
        {
            _corFundo = value;
            // Only direct children of these two types are recolored. Invalidate(true) repaints
            // those children as well.
            foreach (Control filho in Controls)
                if (filho is Label or ChatView) filho.BackColor = value;
            Invalidate(true);
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Color CorBorda
    {
        get => _corBorda;
        // Children do not use the border color, so only this control is repainted.
        set { _corBorda = value; Invalidate(); }
    }

    protected override void OnControlAdded(ControlEventArgs e)
    {
        base.OnControlAdded(e);
        // Labels/chat pintam por cima do fundo: deixamos com a mesma cor do cartão.
        if (e.Control is Label or ChatView) e.Control.BackColor = CorFundo;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        var g = e.Graphics;
        // Clearing first gives the area outside the rounded corners the background behind the
        // control.
        g.Clear(Tema.FundoAtras(this));
        Tema.Suavizar(g);
        // The half-pixel offset and the 1.5 shrink keep the one-pixel outline inside the client
        // area. For a width of 200, the path runs from x 0.5 to x 199.
        using var caminho = Tema.Arredondado(new RectangleF(0.5f, 0.5f, Width - 1.5f, Height - 1.5f), Tema.Px(this, Raio));
        using var pincel = new SolidBrush(CorFundo);
        using var pena = new Pen(CorBorda);
        g.FillPath(pincel, caminho);
        g.DrawPath(pena, caminho);
    }
}

/// <summary>
/// Botão pintado do zero: arredondado, com degradê por estilo, estado vivo (passar o mouse,
/// clique) e foco visível de verdade.
/// </summary>
internal sealed class Botao : ControlePintado, IButtonControl
{
    /// <summary>
    /// True while the pointer is over the button.
    /// </summary>
    private bool _sobre;
    private bool _pressionado;
    /// <summary>
    /// The key last pressed on this button. OnKeyUp clicks only when the released key matches it.
    /// </summary>
    private Keys _teclaPressionada;

    public Botao()
    {
        // Selectable lets the button take focus and be tabbed to; StandardClick raises Click from
        // mouse clicks.
        SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
        Cursor = Cursors.Hand;
        TabStop = true;
        Font = Tema.FonteForte(10);
        Height = 44;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public EstiloBotao Estilo { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DialogResult DialogResult { get; set; }

    // IButtonControl serve para o botão entrar no fluxo de diálogo (Esc/Enter respondem).
    public void NotifyDefault(bool value) { }

    /// <summary>
    /// The form calls this for AcceptButton and CancelButton, and OnKeyUp calls it too, so all of
    /// those skip a disabled or hidden button.
    /// </summary>
    public void PerformClick()
    {
        if (Enabled && Visible) OnClick(EventArgs.Empty);
    }

    protected override void OnMouseEnter(EventArgs e) { _sobre = true; Invalidate(); base.OnMouseEnter(e); }

    /// <summary>
    /// Leaving also clears the pressed flag, so the dark pressed shade goes away while the pointer
    /// is outside.
    /// </summary>
    protected override void OnMouseLeave(EventArgs e) { _sobre = _pressionado = false; Invalidate(); base.OnMouseLeave(e); }

    protected override void OnMouseDown(MouseEventArgs e) { _pressionado = true; Invalidate(); base.OnMouseDown(e); }

    protected override void OnMouseUp(MouseEventArgs e) { _pressionado = false; Invalidate(); base.OnMouseUp(e); }

    protected override void OnEnabledChanged(EventArgs e) { Invalidate(); base.OnEnabledChanged(e); }

    protected override void OnTextChanged(EventArgs e) { Invalidate(); base.OnTextChanged(e); }

    protected override void OnGotFocus(EventArgs e) { Invalidate(); base.OnGotFocus(e); }

    protected override void OnLostFocus(EventArgs e) { Invalidate(); base.OnLostFocus(e); }

    /// <summary>
    /// Enter is an input key here, so the form does not also click its AcceptButton while a Botao
    /// has focus.
    /// </summary>
    protected override bool IsInputKey(Keys keyData) => keyData == Keys.Enter || base.IsInputKey(keyData);

    /// <summary>
    /// The key is recorded for the check in OnKeyUp.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e) { _teclaPressionada = e.KeyCode; base.OnKeyDown(e); }

    protected override void OnKeyUp(KeyEventArgs e)
    {
        // Enter or Space fires on key release, through PerformClick, so the Enabled and Visible
        // check still applies. Only a press that this button received counts: the release of an
        // Enter that the form already used to click its AcceptButton does not click again.
        if (e.KeyCode is Keys.Enter or Keys.Space && e.KeyCode == _teclaPressionada) PerformClick();
        // The reset runs on every release, so a later release with no matching press on this
        // button does nothing.
        _teclaPressionada = Keys.None;
        base.OnKeyUp(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        var g = e.Graphics;
        g.Clear(Tema.FundoAtras(this));
        Tema.Suavizar(g);

        var area = new RectangleF(0.5f, 0.5f, Width - 1.5f, Height - 1.5f);
        using var caminho = Tema.Arredondado(area, Px(10));

        Color textoCor;
        if (!Enabled)
        {
            // When disabled, Primario gets a flat gray fill with white text. Other styles keep the
            // card fill and border, with gray text.
            using var apagado = new SolidBrush(Estilo == EstiloBotao.Primario ? Color.FromArgb(205, 209, 224) : Tema.Cartao);
            g.FillPath(apagado, caminho);
            if (Estilo != EstiloBotao.Primario) { using var borda = new Pen(Tema.Borda); g.DrawPath(borda, caminho); }
            textoCor = Estilo == EstiloBotao.Primario ? Color.White : Color.FromArgb(170, 175, 190);
        }
        else if (Estilo == EstiloBotao.Primario)
        {
            using (var pincel = Tema.Degrade(area)) g.FillPath(pincel, caminho);
            if (_sobre || _pressionado)
            {
                // Pressing darkens the fill with black at alpha 40; hovering lightens it with
                // white at alpha 28. Pressing wins when both are set.
                using var brilho = new SolidBrush(_pressionado ? Color.FromArgb(40, Color.Black) : Color.FromArgb(28, Color.White));
                g.FillPath(brilho, caminho);
            }
            textoCor = Color.White;
        }
        else
        {
            // Perigo draws in Tema.Perigo; any other non-primary style draws in Tema.Primaria.
            var cor = Estilo == EstiloBotao.Perigo ? Tema.Perigo : Tema.Primaria;
            // The hover tint is the style color at alpha 20 for Perigo and 16 otherwise. The
            // opaque card fill is painted first, so the tint blends with the card color instead of
            // the cleared background.
            using (var fundo = new SolidBrush(_sobre ? Color.FromArgb(Estilo == EstiloBotao.Perigo ? 20 : 16, cor) : Tema.Cartao))
            using (var opaco = new SolidBrush(Tema.Cartao))
            {
                g.FillPath(opaco, caminho);
                g.FillPath(fundo, caminho);
            }
            using var borda = new Pen(Color.FromArgb(Estilo == EstiloBotao.Perigo ? 120 : 90, cor), 1.2f);
            g.DrawPath(borda, caminho);
            textoCor = cor;
        }

        // The ring is drawn only when the control is focused and Windows reports that focus cues
        // should show. It sits 2.5 pixels inside the outline.
        if (Focused && ShowFocusCues)
        {
            using var foco = new Pen(Color.FromArgb(120, Tema.Primaria), 2f);
            using var anel = Tema.Arredondado(RectangleF.Inflate(area, -2.5f, -2.5f), Px(8));
            g.DrawPath(foco, anel);
        }

        // The text is centered in the whole client rectangle and gets an ellipsis when it is too
        // wide.
        TextRenderer.DrawText(g, Text, Font, ClientRectangle, textoCor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
    }
}

/// <summary>
/// Campo de texto dentro de "chip" arredondado com borda azul no foco — o TextBox nativo
/// não pinta borda e ficava colado no fundo. Aceita uma ou várias linhas.
/// </summary>
internal sealed class CaixaTexto : Panel
{
    public TextBox Caixa { get; }

    public CaixaTexto(bool multilinha = false)
    {
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        // BackColor matches the chip, because OnPaint fills the chip with Caixa.BackColor.
        Caixa = new TextBox { BorderStyle = BorderStyle.None, BackColor = Tema.Cartao, ForeColor = Tema.Texto };
        Caixa.Multiline = multilinha;
        Caixa.Font = Tema.Fonte(10.5f);
        // Focus changes on the inner TextBox repaint the panel, so the border switches between
        // Tema.Primaria at 2 pixels and Tema.Borda at 1.2.
        Caixa.GotFocus += (_, _) => Invalidate();
        Caixa.LostFocus += (_, _) => Invalidate();
        // A caixa de várias linhas começa sem barra de rolagem e só a liga
        // quando o texto realmente encher as linhas visíveis.
        if (multilinha)
        {
            Caixa.ScrollBars = ScrollBars.None;
            Caixa.TextChanged += (_, _) => AjustarRolagem();
        }
        Controls.Add(Caixa);
        // Height 90 for multiline and 42 for a single line.
        Height = multilinha ? 90 : 42;
        Cursor = Cursors.IBeam;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Dica
    {
        get => Caixa.PlaceholderText;
        set => Caixa.PlaceholderText = value;
    }

    /// <summary>
    /// Text reads and writes the inner TextBox, so the panel never holds a separate value.
    /// </summary>
    public override string Text { get => Caixa.Text; set => Caixa.Text = value; }

    /// <summary>
    /// A click on the padding around the text box moves focus into it.
    /// </summary>
    protected override void OnClick(EventArgs e) { Caixa.Focus(); base.OnClick(e); }

    /// <summary>Liga a barra de rolagem só quando há mais linhas do que cabem na altura visível.
    /// Desligada por padrão (em <see cref="ScrollBars.None"/>).</summary>
    private void AjustarRolagem()
    {
        // GetLineFromCharIndex needs the native handle. Before it exists this returns, and
        // OnLayout runs the check again later.
        if (!Caixa.Multiline || !Caixa.IsHandleCreated) return;
        int altura = (Caixa.GetLineFromCharIndex(Math.Max(0, Caixa.TextLength - 1)) + 1) * Caixa.Font.Height;
        var alvo = altura > Caixa.ClientSize.Height ? ScrollBars.Vertical : ScrollBars.None;
        // Assigning only on a change avoids setting ScrollBars again on every keystroke.
        if (Caixa.ScrollBars != alvo) Caixa.ScrollBars = alvo;
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
        // A disabled box gets a light gray background, and the chip fill follows it through
        // Caixa.BackColor.
        Caixa.BackColor = Enabled ? Tema.Cartao : Color.FromArgb(246, 247, 250);
        Invalidate();
        base.OnEnabledChanged(e);
    }

    protected override void OnLayout(LayoutEventArgs levent)
    {
        base.OnLayout(levent);
        int pad = Tema.Px(this, 12), vert = Tema.Px(this, 9);
        // Multiline fills the padded area and is widened by Tema.Px(this, 4) past the right
        // padding. A single line is centered vertically: Height 42 with PreferredHeight 22 gives
        // top 10. Math.Max keeps sizes at least 10.
        if (Caixa.Multiline) Caixa.SetBounds(pad, vert, Math.Max(10, Width - 2 * pad + Tema.Px(this, 4)), Math.Max(10, Height - 2 * vert));
        else Caixa.SetBounds(pad, (Height - Caixa.PreferredHeight) / 2, Math.Max(10, Width - 2 * pad), Caixa.PreferredHeight);
        // How many lines fit depends on the new height, so the scroll bar is checked again after
        // each layout.
        AjustarRolagem();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        var g = e.Graphics;
        g.Clear(Tema.FundoAtras(this));
        Tema.Suavizar(g);
        bool foco = Caixa.Focused;
        // The one-pixel inset leaves room for the 2-pixel focus pen.
        using var caminho = Tema.Arredondado(new RectangleF(1, 1, Width - 2.5f, Height - 2.5f), Tema.Px(this, 10));
        using var fundo = new SolidBrush(Caixa.BackColor);
        using var borda = new Pen(foco ? Tema.Primaria : Tema.Borda, foco ? 2 : 1.2f);
        g.FillPath(fundo, caminho);
        g.DrawPath(borda, caminho);
    }
}

/// <summary>Pílula de estado — ponto colorido + rótulo, com fundo de acordo com o estado.</summary>
internal sealed class Pilula : ControlePintado
{
    /// <summary>
    /// Neutral colors show until Definir is called.
    /// </summary>
    private Color _cor = Tema.Neutro;
    private Color _corFundo = Tema.NeutroFundo;

    public Pilula()
    {
        Font = Tema.FonteForte(9.5f);
        Height = 40;
    }

    public void Definir(string texto, Color cor, Color corFundo)
    {
        Text = texto;
        _cor = cor;
        _corFundo = corFundo;
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        var g = e.Graphics;
        g.Clear(Tema.FundoAtras(this));
        Tema.Suavizar(g);

        // A radius of half the height makes the ends fully round: 20 for the default height of 40.
        using (var caminho = Tema.Arredondado(new RectangleF(0.5f, 0.5f, Width - 1.5f, Height - 1.5f), Height / 2f))
        using (var fundo = new SolidBrush(_corFundo))
            g.FillPath(fundo, caminho);

        int ponto = Px(10), pad = Px(16);
        // The halo is the dot's color at alpha 50 and reaches Px(4) beyond the dot on every side.
        using (var halo = new SolidBrush(Color.FromArgb(50, _cor)))
            g.FillEllipse(halo, pad - Px(4), (Height - ponto) / 2f - Px(4), ponto + Px(8), ponto + Px(8));
        using (var cor = new SolidBrush(_cor))
            g.FillEllipse(cor, pad, (Height - ponto) / 2f, ponto, ponto);

        // The text starts after the dot and a gap. WordBreak lets long labels wrap inside the
        // pill's height.
        var area = new Rectangle(pad + ponto + Px(12), 0, Width - pad - ponto - Px(24), Height);
        TextRenderer.DrawText(g, Text, Font, area, _cor, TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
    }
}

/// <summary>Bloco informativo de status: ícone à esquerda, título forte e detalhe embaixo.</summary>
internal sealed class CartaoStatus : ControlePintado
{
    private string _titulo = "";
    private string _detalhe = "";
    private Color _cor = Tema.Neutro;
    private Color _corFundo = Tema.NeutroFundo;

    public CartaoStatus() { Height = 78; }

    public void Definir(string titulo, string detalhe, Color cor, Color corFundo)
    {
        _titulo = titulo;
        _detalhe = detalhe;
        _cor = cor;
        _corFundo = corFundo;
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        var g = e.Graphics;
        g.Clear(Tema.FundoAtras(this));
        Tema.Suavizar(g);

        using (var caminho = Tema.Arredondado(new RectangleF(0.5f, 0.5f, Width - 1.5f, Height - 1.5f), Px(14)))
        using (var fundo = new SolidBrush(Tema.Cartao))
        using (var borda = new Pen(Tema.Borda))
        {
            g.FillPath(fundo, caminho);
            g.DrawPath(borda, caminho);
        }

        int diametro = Px(42);
        // The circle sits Px(16) from the left edge and is centered vertically; the smaller dot is
        // centered inside it.
        var circulo = new RectangleF(Px(16), (Height - diametro) / 2f, diametro, diametro);
        using (var halo = new SolidBrush(_corFundo)) g.FillEllipse(halo, circulo);
        int pt = Px(13);
        using (var ponto = new SolidBrush(_cor))
            g.FillEllipse(ponto, circulo.X + (diametro - pt) / 2f, circulo.Y + (diametro - pt) / 2f, pt, pt);

        int textoX = (int)circulo.Right + Px(14);
        // These fonts are created on every paint and disposed when OnPaint returns.
        using var titulo = Tema.FonteForte(11.5f);
        using var detalhe = Tema.Fonte(9.5f);
        int largura = Width - textoX - Px(14);
        // Measuring at width largura with height 0 gives the wrapped height of each text block.
        int altTitulo = TextRenderer.MeasureText(g, _titulo, titulo, new Size(largura, 0), TextFormatFlags.WordBreak).Height;
        // An empty detail measures 0, so the title alone is centered. For Height 78, a title of 20
        // and a detail of 16 give a top of 21.
        int altDetalhe = string.IsNullOrEmpty(_detalhe) ? 0 : TextRenderer.MeasureText(g, _detalhe, detalhe, new Size(largura, 0), TextFormatFlags.WordBreak).Height;
        int topo = (Height - altTitulo - altDetalhe) / 2;

        TextRenderer.DrawText(g, _titulo, titulo, new Rectangle(textoX, topo, largura, altTitulo), Tema.Texto, TextFormatFlags.Left | TextFormatFlags.WordBreak);
        if (altDetalhe > 0)
            TextRenderer.DrawText(g, _detalhe, detalhe, new Rectangle(textoX, topo + altTitulo, largura, altDetalhe), Tema.TextoSuave, TextFormatFlags.Left | TextFormatFlags.WordBreak);
    }
}
