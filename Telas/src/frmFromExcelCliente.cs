using AcessoBD;
using CustomControls;
using System;
using System.Collections.Generic;

namespace Telas
{
    internal class frmFromExcelCliente : frmFromExcel
    {
        /// <summary>
        /// Column positions in this table are the indexes passed to getValueFromModel (0 = code, 1
        /// = name, 3 = CPF/CNPJ ...), so reordering entries breaks cadastrar. " --" marks a sheet
        /// column to be ignored.
        /// </summary>
        public frmFromExcelCliente() : base(new object[,]
        {
            { "Código", -1 },
            { "Nome", -1 },
            { "Razão Social", -1 },
            { "CPF/CNPJ", -1 },
            { "RG/IE", -1 },
            { "Data Nascimento", -1 },
            { "Telefone", -1 },
            { "Telefone 2", -1 },
            { "Telefone 3", -1 },
            { "Telefone 4", -1 },
            { "Email", -1 },
            { "Email 2", -1 },
            { "CEP", -1 },
            { "Endereço", -1 },
            { "Número", -1 },
            { "Complemento", -1 },
            { "Bairro", -1 },
            { "Cidade", -1 },
            { "UF", -1 },
            { "Cod Município", -1 },
            { "Limite Crédito", -1 },
            { "Observação", -1 },
            { " --", -1 },
        }, new string[] { "Planilha padrão" })
        {
        }

        private List<BLL.cliente> objClientes;

        protected override void verificaUpdate()
        {
            objClientes = new List<BLL.cliente>();
            // getCodigos needs at least one numeric code in the first column; a sheet of new
            // customers without codes has nothing to update.
            bool temCodigo = false;
            for (int i = 1; i < dtgCSV.Rows.Count && !temCodigo; i++)
            {
                temCodigo = Int64.TryParse(getValue(0, i), out _);
            }
            if (!temCodigo)
            {
                return;
            }

            // Loads the existing customers for the sheet's codes and flags those rows as updates;
            // cadastrar consumes this list.
            objClientes = clienteDAO.retornaClientes(getCodigos());
            foreach (BLL.cliente cli in objClientes)
            {
                setUpdate(cli.Cod_cli.ToString());
            }
        }

        protected override void cadastrar(int l, bool update)
        {
            if (update)
            {
                // Only rows flagged by verificaUpdate reach here with update true; if no loaded
                // customer matches the code, the row is silently skipped.
                for (int z = 0; z < objClientes.Count; z++)
                {
                    if (getValueFromModel(0, l) == objClientes[z].Cod_cli.ToString())
                    {
                        BLL.cliente cli = objClientes[z];
                        // Empty cells leave the stored value unchanged, so a partial sheet only
                        // overwrites the columns it fills.
                        preenche(cli, l, false);
                        salva(cli, true);
                        // Removing the matched customer keeps a second row with the same code from
                        // updating it again; that row then falls through with no action.
                        objClientes.RemoveAt(z);
                        return;
                    }
                }
            }
            else
            {
                BLL.cliente cli = new BLL.cliente();
                cli.Ativo_cli = true;
                cli.Cliente_cli = true;
                string codigo = getValueFromModel(0, l);
                if (codigo == string.Empty)
                {
                    // Without a code in the sheet the next free code is taken, as in a manual
                    // registration.
                    cli.Cod_cli = Convert.ToInt32(clienteDAO.proximoCodigo());
                }
                else
                {
                    // A code that is not a number (e.g. a header line) throws and stays in the grid
                    // as an error.
                    cli.Cod_cli = Convert.ToInt32(codigo);
                }
                preenche(cli, l, true);
                salva(cli, false);
            }
        }

        /// <summary>
        /// Copies the mapped cells into the customer. With todos false only the filled cells are
        /// copied. A CPF/CNPJ of 14 digits marks a company.
        /// </summary>
        private void preenche(BLL.cliente cli, int l, bool todos)
        {
            string valor;
            if ((valor = getValueFromModel(1, l)) != string.Empty || todos) cli.Nome_cli = valor;
            if ((valor = getValueFromModel(2, l)) != string.Empty || todos) cli.Razao_social_cli = valor;
            if ((valor = getValueFromModel(3, l)) != string.Empty || todos)
            {
                cli.Cpf_cli = valor;
                cli.Juridica_cli = BLL.util.removeFormatacao(valor).Length == 14;
            }
            if ((valor = getValueFromModel(4, l)) != string.Empty || todos) cli.Rg_cli = valor;
            if ((valor = getValueFromModel(5, l)) != string.Empty)
            {
                // A date that does not parse throws, leaving the row as an error.
                cli.Dt_nasci_cli = Convert.ToDateTime(valor);
            }
            if ((valor = getValueFromModel(6, l)) != string.Empty || todos) cli.Tel_cli = valor;
            if ((valor = getValueFromModel(7, l)) != string.Empty || todos) cli.Tel_cli1 = valor;
            if ((valor = getValueFromModel(8, l)) != string.Empty || todos) cli.Tel_cli2 = valor;
            if ((valor = getValueFromModel(9, l)) != string.Empty || todos) cli.Tel_cli3 = valor;
            if ((valor = getValueFromModel(10, l)) != string.Empty || todos) cli.Email_cli = valor;
            if ((valor = getValueFromModel(11, l)) != string.Empty || todos) cli.Email_cli1 = valor;
            if ((valor = getValueFromModel(12, l)) != string.Empty || todos) cli.Cep_cli = valor;
            if ((valor = getValueFromModel(13, l)) != string.Empty || todos) cli.Endereco_cli = valor;
            if ((valor = getValueFromModel(14, l)) != string.Empty || todos) cli.Num_end_cli = valor;
            if ((valor = getValueFromModel(15, l)) != string.Empty || todos) cli.Comp_cli = valor;
            if ((valor = getValueFromModel(16, l)) != string.Empty || todos) cli.Bairro_cli = valor;
            if ((valor = getValueFromModel(17, l)) != string.Empty || todos) cli.Cidade_cli = valor;
            if ((valor = getValueFromModel(18, l)) != string.Empty || todos) cli.Estado_cli = valor.ToUpper();
            if ((valor = getValueFromModel(19, l)) != string.Empty || todos) cli.Cod_municipio_cli = valor;
            if ((valor = getValueFromModel(20, l)) != string.Empty)
            {
                // Non-numeric text throws from Convert.ToDecimal.
                cli.Limite_cred_cli = Convert.ToDecimal(valor);
            }
            if ((valor = getValueFromModel(21, l)) != string.Empty || todos) cli.Obs_cli = valor;
        }

        private void salva(BLL.cliente cli, bool update)
        {
            // Valida also normalizes documents, CEP and phones before the save.
            if (!cli.Valida())
            {
                // Throwing aborts this row with the validation message instead of saving an
                // invalid customer.
                throw new Exception(cli.getMensagemCadastroInvalido());
            }
            string outro = clienteDAO.UniqueCPF(cli.Cpf_cli, cli.Cod_cli.ToString());
            if (outro != string.Empty)
            {
                throw new Exception("CPF/CNPJ já cadastrado para " + outro);
            }
            if (update)
            {
                clienteDAO.Update(cli);
            }
            else
            {
                clienteDAO.Insert(cli);
            }
        }

        protected override string[] configuraColunas(int tipo)
        {
            // The standard sheet has the columns in the order of the fields above, which is the
            // default mapping.
            return null;
        }
    }
}
