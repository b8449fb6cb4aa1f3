using System.Reflection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AcessoRemoto.Cliente;

/// <summary>
/// Apoio dos testes: uma janela mostrada, mensagens de teclado e mouse pelo caminho do laço de
/// mensagens, e a pintura de um controle num bitmap.
/// </summary>
internal static class Apoio
{
    public const int TeclaDescida = 0x100, TeclaSubida = 0x101, MouseDescido = 0x201, MouseSubido = 0x202;

    /// <summary>Atrás dos controles, uma cor que nenhum deles pinta.</summary>
    public static readonly Color FundoJanela = Color.FromArgb(255, 200, 210);

    private static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);

    public static Form Janela(params Control[] controles)
    {
        var janela = new Form { ClientSize = new Size(480, 360), BackColor = FundoJanela };
        janela.Controls.AddRange(controles);
        janela.Show();
        Application.DoEvents();
        return janela;
    }

    /// <summary>
    /// Hands a message to a control as the message loop does: PreProcessMessage first (where the
    /// form takes its dialog keys), then the control's WndProc unless that consumed it.
    /// </summary>
    public static void Enviar(Control alvo, int mensagem, int wParam = 0, int lParam = 0)
    {
        var msg = Message.Create(alvo.Handle, mensagem, (IntPtr)wParam, (IntPtr)lParam);
        if (alvo.PreProcessControlMessage(ref msg) != PreProcessControlState.MessageProcessed)
            WndProc.Invoke(alvo, new object[] { msg });
        Application.DoEvents();
    }

    /// <summary>One press and release: each goes to the control that has focus at that moment.</summary>
    public static void Tecla(Form janela, Keys tecla)
    {
        Enviar(janela.ActiveControl, TeclaDescida, (int)tecla);
        Enviar(janela.ActiveControl, TeclaSubida, (int)tecla);
    }

    public static void Clicar(Control alvo, int x, int y)
    {
        Enviar(alvo, MouseDescido, 1, y << 16 | x);
        Enviar(alvo, MouseSubido, 0, y << 16 | x);
    }

    public static Bitmap Pintar(Control controle)
    {
        var imagem = new Bitmap(controle.Width, controle.Height);
        controle.DrawToBitmap(imagem, new Rectangle(Point.Empty, controle.Size));
        return imagem;
    }

    public static int Argb(this Bitmap imagem, int x, int y) => imagem.GetPixel(x, y).ToArgb();
}
