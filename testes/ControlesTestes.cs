namespace AcessoRemoto.Cliente;

public class CartaoTestes
{
    [Fact]
    public void CorFundoChegaAosFilhosDeAntesEDeDepois()
    {
        var cartao = new Cartao { Bounds = new Rectangle(10, 10, 300, 200) };
        var rotulo = new Label();
        cartao.Controls.Add(rotulo);
        using var janela = Apoio.Janela(cartao);

        cartao.CorFundo = Color.LightYellow;
        var chat = new ChatView();
        cartao.Controls.Add(chat);

        Assert.Equal(Color.LightYellow, rotulo.BackColor);
        Assert.Equal(Color.LightYellow, chat.BackColor);
    }

    [Fact]
    public void PintaCantosComACorDeTrasEBordaEmVolta()
    {
        var cartao = new Cartao { Bounds = new Rectangle(10, 10, 300, 200), CorFundo = Color.LightYellow, CorBorda = Color.Blue };
        using var janela = Apoio.Janela(cartao);
        using var imagem = Apoio.Pintar(cartao);

        Assert.Equal(Apoio.FundoJanela.ToArgb(), imagem.Argb(0, 0));
        Assert.Equal(Color.LightYellow.ToArgb(), imagem.Argb(150, 100));
        var borda = imagem.GetPixel(0, 100);
        Assert.True(borda.B > borda.R + 80 && borda.B > borda.G + 80, $"borda {borda}");
    }
}

public class BotaoTestes
{
    [Fact]
    public void ClicaPeloMouseTecladoEPerformClickSoHabilitadoEVisivel()
    {
        var botao = new Botao { Bounds = new Rectangle(10, 10, 120, 44) };
        int cliques = 0;
        botao.Click += (_, _) => cliques++;
        using var janela = Apoio.Janela(botao);
        botao.Focus();

        Apoio.Clicar(botao, 20, 20);
        Apoio.Tecla(janela, Keys.Space);
        Apoio.Tecla(janela, Keys.Enter);
        botao.PerformClick();
        Assert.Equal(4, cliques);

        // Disabled or hidden, PerformClick does nothing.
        botao.Enabled = false;
        botao.PerformClick();
        botao.Enabled = true;
        botao.Visible = false;
        botao.PerformClick();
        Assert.Equal(4, cliques);
    }

    [Fact]
    public void EnterClicaUmaVezSoOBotaoFocadoOuOAcceptButton()
    {
        var aceitar = new Botao { Bounds = new Rectangle(10, 10, 120, 44) };
        var outro = new Botao { Bounds = new Rectangle(140, 10, 120, 44) };
        var caixa = new CaixaTexto { Bounds = new Rectangle(10, 80, 240, 42) };
        int cliquesAceitar = 0, cliquesOutro = 0;
        aceitar.Click += (_, _) => cliquesAceitar++;
        outro.Click += (_, _) => cliquesOutro++;
        using var janela = Apoio.Janela(aceitar, outro, caixa);
        janela.AcceptButton = aceitar;

        foreach (var (foco, esperado) in new (Control, string)[] { (aceitar, "1 0"), (outro, "0 1"), (caixa.Caixa, "1 0") })
        {
            cliquesAceitar = cliquesOutro = 0;
            foco.Focus();
            Apoio.Tecla(janela, Keys.Enter);
            Assert.Equal(esperado, $"{cliquesAceitar} {cliquesOutro}");
        }
    }

    [Fact]
    public void PintaCadaEstilo()
    {
        var primario = new Botao { Bounds = new Rectangle(10, 10, 120, 44) };
        var perigo = new Botao { Bounds = new Rectangle(140, 10, 120, 44), Estilo = EstiloBotao.Perigo };
        var desabilitado = new Botao { Bounds = new Rectangle(270, 10, 120, 44), Enabled = false };
        using var janela = Apoio.Janela(primario, perigo, desabilitado);

        using (var imagem = Apoio.Pintar(primario))
        {
            var meio = imagem.GetPixel(6, 22);
            Assert.True(meio.B > 200 && meio.R < 100, $"primário {meio}");
        }
        using (var imagem = Apoio.Pintar(perigo))
        {
            Assert.Equal(Tema.Cartao.ToArgb(), imagem.Argb(6, 22));
            var borda = imagem.GetPixel(0, 22);
            Assert.True(borda.R > borda.B + 40, $"borda {borda}");
        }
        using (var imagem = Apoio.Pintar(desabilitado))
            Assert.Equal(Color.FromArgb(205, 209, 224).ToArgb(), imagem.Argb(6, 22));
    }
}

public class CaixaTextoTestes
{
    [Fact]
    public void TextoFocoPeloCliqueBordaAzulECorDesabilitada()
    {
        var caixa = new CaixaTexto { Bounds = new Rectangle(10, 10, 240, 42), Text = "abc" };
        using var janela = Apoio.Janela(new Botao { Bounds = new Rectangle(10, 80, 120, 44) }, caixa);
        Assert.Equal("abc", caixa.Caixa.Text);
        using (var imagem = Apoio.Pintar(caixa))
            Assert.NotEqual(Tema.Primaria.ToArgb(), imagem.Argb(1, 21));

        Apoio.Clicar(caixa, 3, 3);

        Assert.True(caixa.Caixa.Focused);
        using (var imagem = Apoio.Pintar(caixa))
            Assert.Equal(Tema.Primaria.ToArgb(), imagem.Argb(1, 21));

        caixa.Enabled = false;
        using (var imagem = Apoio.Pintar(caixa))
            Assert.Equal(Color.FromArgb(246, 247, 250).ToArgb(), imagem.Argb(5, 21));
    }

    [Fact]
    public void RolagemSoQuandoAsLinhasTransbordam()
    {
        var caixa = new CaixaTexto(multilinha: true) { Bounds = new Rectangle(10, 10, 240, 90) };
        using var janela = Apoio.Janela(caixa);

        caixa.Text = "uma linha";
        Assert.Equal(ScrollBars.None, caixa.Caixa.ScrollBars);

        caixa.Text = string.Join(Environment.NewLine, Enumerable.Range(1, 12));
        Assert.Equal(ScrollBars.Vertical, caixa.Caixa.ScrollBars);
    }

    [Fact]
    public void DicaSoComACaixaVaziaESemFoco()
    {
        var caixa = new CaixaTexto { Bounds = new Rectangle(10, 10, 240, 42), Dica = "Código" };
        var outro = new Botao { Bounds = new Rectangle(10, 80, 120, 44) };
        using var janela = Apoio.Janela(outro, caixa);
        var dica = caixa.Caixa.Controls.OfType<Label>().Single();
        Assert.Equal("Código", caixa.Dica);
        Assert.Equal("", caixa.Text);
        Assert.True(dica.Visible);

        Apoio.Clicar(dica, 2, 2);
        Assert.True(caixa.Caixa.Focused);
        Assert.False(dica.Visible);
        caixa.Caixa.AppendText("x");
        outro.Focus();
        Assert.False(dica.Visible);
        Assert.Equal("x", caixa.Text);

        caixa.Caixa.Focus();
        caixa.Text = "";
        Assert.False(dica.Visible);
        outro.Focus();
        Assert.True(dica.Visible);
    }
}

public class PilulaTestes
{
    [Fact]
    public void DefinirMostraPontoERotuloNoFundo()
    {
        var pilula = new Pilula { Bounds = new Rectangle(20, 20, 200, 40) };
        var cartao = new Cartao { Bounds = new Rectangle(10, 10, 300, 200), CorFundo = Color.LightYellow };
        cartao.Controls.Add(pilula);
        using var janela = Apoio.Janela(cartao);

        pilula.Definir("Conectado", Color.Green, Color.Honeydew);

        Assert.Equal("Conectado", pilula.Text);
        using var imagem = Apoio.Pintar(pilula);
        Assert.Equal(Color.LightYellow.ToArgb(), imagem.Argb(0, 0));
        Assert.Equal(Color.Honeydew.ToArgb(), imagem.Argb(pilula.Width - 8, 20));
        int ponto = Tema.Px(pilula, 16) + Tema.Px(pilula, 10) / 2;
        Assert.Equal(Color.Green.ToArgb(), imagem.Argb(ponto, 20));
    }
}

public class CartaoStatusTestes
{
    /// <summary>Top and bottom rows of the dark ink right of the icon: the bold title.</summary>
    private static (int Topo, int Base) Titulo(CartaoStatus status)
    {
        using var imagem = Apoio.Pintar(status);
        var linhas = Enumerable.Range(0, status.Height).Where(y =>
            Enumerable.Range(Tema.Px(status, 72), 120).Any(x => imagem.GetPixel(x, y).R < 80)).ToList();
        return (linhas.First(), linhas.Last());
    }

    [Fact]
    public void TituloComDetalheEmbaixoOuSozinhoNoCentro()
    {
        var status = new CartaoStatus { Bounds = new Rectangle(10, 10, 360, 78) };
        using var janela = Apoio.Janela(status);

        status.Definir("Conectado", "", Color.Green, Color.Honeydew);
        var (topo, fim) = Titulo(status);
        Assert.InRange(topo + fim - status.Height, -4, 4);

        status.Definir("Conectado", "Sessão aberta", Color.Green, Color.Honeydew);
        Assert.True(Titulo(status).Base < status.Height / 2);

        using var imagem = Apoio.Pintar(status);
        Assert.Equal(Color.Green.ToArgb(), imagem.Argb(Tema.Px(status, 16 + 21), 39));
    }
}
