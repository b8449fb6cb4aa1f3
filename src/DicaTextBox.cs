using System.Runtime.CompilerServices;

namespace AcessoRemoto.Cliente;

/// <summary>
/// TextBox.PlaceholderText, que o net48 não tem. A dica é um Label cinza dentro da caixa, visível só
/// enquanto ela está vazia e sem foco; o TextBox do Mono não dispara Paint, então não dá para pintá-la.
/// </summary>
internal static class DicaTextBox
{
    private static readonly ConditionalWeakTable<TextBox, Label> Dicas = new();

    extension(TextBox caixa)
    {
        public string PlaceholderText
        {
            get => Dicas.TryGetValue(caixa, out var dica) ? dica.Text : "";
            set => Dicas.GetValue(caixa, Criar).Text = value;
        }
    }

    private static Label Criar(TextBox caixa)
    {
        var dica = new Label { AutoSize = true, ForeColor = Tema.TextoSuave, Cursor = Cursors.IBeam };
        void Atualizar(object _, EventArgs __) => dica.Visible = caixa.TextLength == 0 && !caixa.Focused;
        caixa.TextChanged += Atualizar;
        caixa.LostFocus += Atualizar;
        caixa.GotFocus += (_, _) => dica.Visible = false;
        // The label would otherwise swallow the click that should put the caret in the box.
        dica.Click += (_, _) => caixa.Focus();
        Atualizar(caixa, EventArgs.Empty);
        caixa.Controls.Add(dica);
        return dica;
    }
}
