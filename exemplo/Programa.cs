namespace AcessoRemoto.Cliente;

/// <summary>
/// Exemplo curto: uma janela com cada controle da biblioteca. Um clique num botão passa o texto da
/// caixa de uma linha à pílula e ao cartão de status.
/// </summary>
internal static class Programa
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        var janela = new Form { Text = "Componentes", BackColor = Tema.Fundo, ClientSize = new Size(478, 444) };
        var cartao = new Cartao { Dock = DockStyle.Fill };
        janela.Padding = new Padding(16);
        janela.Controls.Add(cartao);

        int y = 18;
        // Places each control on its own row of the card, 10 px below the one before.
        T Pôr<T>(T controle, int x = 18, int largura = 410, bool linhaNova = true) where T : Control
        {
            controle.SetBounds(x, y, largura, controle.Height);
            cartao.Controls.Add(controle);
            if (linhaNova) y += controle.Height + 10;
            return controle;
        }

        Pôr(new Label { Text = "Acesso remoto", Font = Tema.FonteForte(14), ForeColor = Tema.Texto, Height = 32 });
        var pilula = Pôr(new Pilula { Text = "Aguardando" });
        var status = Pôr(new CartaoStatus());
        status.Definir("Desconectado", "Nenhuma sessão aberta", Tema.Neutro, Tema.NeutroFundo);
        var campo = Pôr(new CaixaTexto { Dica = "Código de acesso" });
        Pôr(new CaixaTexto(multilinha: true) { Dica = "Observações" });

        var primario = Pôr(new Botao { Text = "Conectar" }, largura: 130, linhaNova: false);
        var perigo = Pôr(new Botao { Text = "Encerrar", Estilo = EstiloBotao.Perigo }, 158, 130, false);
        var secundario = Pôr(new Botao { Text = "Convidar", Estilo = EstiloBotao.Secundario, Enabled = false }, 298, 130);
        janela.AcceptButton = primario;

        foreach (var botao in new[] { primario, perigo, secundario })
            botao.Click += (_, _) =>
            {
                var cor = botao.Estilo == EstiloBotao.Perigo ? Tema.Perigo : Tema.Primaria;
                pilula.Definir(campo.Text, cor, Tema.NeutroFundo);
                status.Definir(botao.Text, campo.Text, cor, Tema.NeutroFundo);
            };

        Application.Run(janela);
    }
}
