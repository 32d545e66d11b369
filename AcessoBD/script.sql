-- Weltalor point of sale: the whole database (tables, triggers, stored routines, seed rows).
-- Loaded by mysqlRestore.bat; the code replaces the name sispallas by the database it creates.
-- Flags are TINYINT(4) (never TINYINT(1)/BOOLEAN: the code reads them as "1"/"0" text).

CREATE DATABASE IF NOT EXISTS `sispallas` CHARACTER SET utf8mb4;
USE `sispallas`;
SET NAMES utf8mb4;
-- Routines keep the sql_mode in force when they are created: the code relies on the legacy,
-- non-strict mode (quoted numbers, '' into numbers, zero dates).
SET SESSION sql_mode = 'NO_ENGINE_SUBSTITUTION';

-- ---------------------------------------------------------------------------------------------
-- Tables
-- ---------------------------------------------------------------------------------------------

-- Settings: numero = machine number (NULL = global row; printer number for cod_param 3).
-- Exactly 3 columns: the code inserts by position.
CREATE TABLE `parametros` (
  `numero` INT NULL DEFAULT NULL,
  `cod_param` INT NOT NULL DEFAULT 0,
  `desc_param` TEXT NULL DEFAULT NULL,
  UNIQUE KEY `uq_parametros` (`numero`, `cod_param`),
  KEY `ix_cod_param` (`cod_param`, `numero`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Extra delivery addresses of a customer (the first address stays on the cliente row).
CREATE TABLE `cliente_endereco` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `cod_cli` INT NOT NULL,
  `cep_cli` VARCHAR(9) NULL DEFAULT '',
  `endereco_cli` VARCHAR(100) NULL DEFAULT '',
  `num_end_cli` VARCHAR(10) NULL DEFAULT '',
  `comp_cli` VARCHAR(60) NULL DEFAULT '',
  `bairro_cli` VARCHAR(60) NULL DEFAULT '',
  `cidade_cli` VARCHAR(60) NULL DEFAULT '',
  `estado_cli` VARCHAR(2) NULL DEFAULT '',
  `cod_municipio_cli` VARCHAR(7) NULL DEFAULT '',
  PRIMARY KEY (`id`),
  KEY `ix_cod_cli` (`cod_cli`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `maquinas` (
  `id_maq` INT NOT NULL AUTO_INCREMENT,
  `numero` INT NULL DEFAULT 0,
  `mac` VARCHAR(50) NULL DEFAULT '',
  `nome` VARCHAR(100) NULL DEFAULT '',
  PRIMARY KEY (`id_maq`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `cliente` (
  `cod_cli` INT NOT NULL,
  `cod_cli_pai` INT NULL DEFAULT NULL,
  `nome_cli` VARCHAR(100) NULL DEFAULT '',
  `rg_cli` VARCHAR(20) NULL DEFAULT '',
  `cpf_cli` VARCHAR(18) NULL DEFAULT '',
  `dt_nasci_cli` DATE NULL DEFAULT NULL,
  `tel_cli` VARCHAR(20) NULL DEFAULT '',
  `tel_cli1` VARCHAR(20) NULL DEFAULT '',
  `tel_cli2` VARCHAR(20) NULL DEFAULT '',
  `tel_cli3` VARCHAR(20) NULL DEFAULT '',
  `email_cli` VARCHAR(100) NULL DEFAULT '',
  `dt_cad_cli` DATETIME NULL DEFAULT NULL,
  `dt_alteracao_cli` DATETIME NULL DEFAULT NULL,
  `cep_cli` VARCHAR(9) NULL DEFAULT '',
  `endereco_cli` VARCHAR(100) NULL DEFAULT '',
  `num_end_cli` VARCHAR(10) NULL DEFAULT '',
  `comp_cli` VARCHAR(60) NULL DEFAULT '',
  `bairro_cli` VARCHAR(60) NULL DEFAULT '',
  `cidade_cli` VARCHAR(60) NULL DEFAULT '',
  `estado_cli` VARCHAR(2) NULL DEFAULT '',
  `cod_municipio_cli` VARCHAR(7) NULL DEFAULT '',
  `limite_cred_cli` DECIMAL(15,4) NULL DEFAULT 0,
  `stt_cred_cli` INT NULL DEFAULT 0,
  `tipo_alt_cli` VARCHAR(2) NULL DEFAULT '',
  `valor_alt_cli` INT NULL DEFAULT 0,
  `dia_pgt_cli` INT NULL DEFAULT 0,
  `obs_cli` TEXT NULL DEFAULT NULL,
  `ativo_cli` TINYINT(4) NOT NULL DEFAULT 0,
  `cliente_cli` TINYINT(4) NOT NULL DEFAULT 0,
  `fornecedor` TINYINT(4) NOT NULL DEFAULT 0,
  `funcionario` TINYINT(4) NOT NULL DEFAULT 0,
  `fisica_juridica_cli` TINYINT(4) NOT NULL DEFAULT 0,
  `razao_social_cli` VARCHAR(100) NULL DEFAULT '',
  `im_cli` VARCHAR(20) NULL DEFAULT '',
  `cnae_cli` VARCHAR(10) NULL DEFAULT '',
  `email_cli1` VARCHAR(100) NULL DEFAULT '',
  `nome_responsavel` VARCHAR(100) NULL DEFAULT '',
  `enviar_titulos_email` TINYINT(4) NOT NULL DEFAULT 0,
  `usuario_cli` VARCHAR(20) NULL DEFAULT '',
  `senha_cli` VARCHAR(50) NULL DEFAULT '',
  `privilegio_cli` VARCHAR(100) NULL DEFAULT '',
  `foto_cli` LONGBLOB NULL DEFAULT NULL,
  `tabela_preco_cli` INT NULL DEFAULT 0,
  `emissor_nfe_cli` TINYINT(4) NOT NULL DEFAULT 0,
  `regime_tributario_cli` VARCHAR(2) NULL DEFAULT '',
  `certificado_cli` VARCHAR(100) NULL DEFAULT '',
  `bool0` TINYINT(4) NOT NULL DEFAULT 0,
  `bool1` TINYINT(4) NOT NULL DEFAULT 0,
  `bool2` TINYINT(4) NOT NULL DEFAULT 0,
  `bool3` TINYINT(4) NOT NULL DEFAULT 0,
  `valor_mensalidade` DECIMAL(15,4) NULL DEFAULT NULL,
  `numero_carteira` VARCHAR(30) NULL DEFAULT NULL,
  `sexo` VARCHAR(10) NULL DEFAULT NULL,
  `estado_civil` VARCHAR(20) NULL DEFAULT NULL,
  `termo` VARCHAR(100) NULL DEFAULT NULL,
  `grau_parentesco` VARCHAR(30) NULL DEFAULT NULL,
  `nome_pai` VARCHAR(100) NULL DEFAULT NULL,
  `nome_mae` VARCHAR(100) NULL DEFAULT NULL,
  `suframa` VARCHAR(20) NULL DEFAULT NULL,
  `comissao_func` DECIMAL(5,2) NULL DEFAULT NULL,
  `desconto_max` DECIMAL(15,4) NULL DEFAULT NULL,
  `observacao_financeiro` TEXT NULL DEFAULT NULL,
  `observacao1` TEXT NULL DEFAULT NULL,
  `observacao2` TEXT NULL DEFAULT NULL,
  `limite_dia` DECIMAL(15,4) NULL DEFAULT NULL,
  `nuvemIdCliente` BIGINT NULL DEFAULT NULL,
  `nuvemIdEndereco` BIGINT NULL DEFAULT NULL,
  `nuvemIdPrivilegio` VARCHAR(40) NULL DEFAULT NULL,
  `dataUpload` DATETIME NULL DEFAULT NULL,
  `nuvemId` BIGINT NULL DEFAULT NULL,
  PRIMARY KEY (`cod_cli`),
  KEY `ix_cod_cli_pai` (`cod_cli_pai`),
  UNIQUE KEY `uq_nuvemIdCliente` (`nuvemIdCliente`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `produto` (
  `cod_prod` BIGINT NOT NULL,
  `cod_aux` VARCHAR(20) NULL DEFAULT NULL,
  `grade_cod_prod` INT NULL DEFAULT 0,
  `grade_raiz_prod` TINYINT(4) NOT NULL DEFAULT 0,
  `grade_filho_prod` TINYINT(4) NOT NULL DEFAULT 0,
  `cod_uni` INT NULL DEFAULT 0,
  `cod_emb` INT NULL DEFAULT 0,
  `cod_forn` INT NULL DEFAULT 0,
  `id_grupo` INT NULL DEFAULT 0,
  `dias_vld_prod` INT NULL DEFAULT 0,
  `preco_cst_prod` DECIMAL(15,4) NULL DEFAULT 0,
  `preco_vnd_prod` DECIMAL(15,4) NULL DEFAULT 0,
  `preco_vnd2_prod` DECIMAL(15,4) NULL DEFAULT 0,
  `preco_vnd3_prod` DECIMAL(15,4) NULL DEFAULT 0,
  `preco_vnd4_prod` DECIMAL(15,4) NULL DEFAULT 0,
  `dsct_max_prod` DECIMAL(15,4) NULL DEFAULT 0,
  `qtd_min_prod` DECIMAL(15,4) NULL DEFAULT 0,
  `desc_prod` VARCHAR(200) NULL DEFAULT '',
  `desc_final_prod` VARCHAR(200) NULL DEFAULT '',
  `desc_grade_prod` VARCHAR(100) NULL DEFAULT '',
  `dt_cad_prod` DATETIME NULL DEFAULT NULL,
  `dt_alt_prod` DATETIME NULL DEFAULT NULL,
  `tam_emb_prod` DECIMAL(15,4) NULL DEFAULT 0,
  `slct_emb_prod` TINYINT(4) NOT NULL DEFAULT 0,
  `imp_prod` INT NULL DEFAULT 0,
  `st_prod` VARCHAR(10) NULL DEFAULT '',
  `uni_prod` VARCHAR(10) NULL DEFAULT '',
  `stt_prod` TINYINT(4) NOT NULL DEFAULT 0,
  `balanca_prod` TINYINT(4) NOT NULL DEFAULT 0,
  `paga_servico_prod` TINYINT(4) NOT NULL DEFAULT 0,
  `adicional` TINYINT(4) NOT NULL DEFAULT 0,
  `materia_prima_prod` TINYINT(4) NOT NULL DEFAULT 0,
  `ingredientes_prod` TEXT NULL DEFAULT NULL,
  `comissao_prod` DECIMAL(5,2) NULL DEFAULT NULL,
  `qtd_min_tab2` DECIMAL(15,4) NULL DEFAULT 0,
  `qtd_min_tab3` DECIMAL(15,4) NULL DEFAULT 0,
  `qtd_min_tab4` DECIMAL(15,4) NULL DEFAULT 0,
  `promocao_de` DATETIME NULL DEFAULT NULL,
  `promocao_ate` DATETIME NULL DEFAULT NULL,
  `promocao_desconto` DECIMAL(15,4) NULL DEFAULT 0,
  `dia_segunda` TINYINT(4) NOT NULL DEFAULT 0,
  `dia_terca` TINYINT(4) NOT NULL DEFAULT 0,
  `dia_quarta` TINYINT(4) NOT NULL DEFAULT 0,
  `dia_quinta` TINYINT(4) NOT NULL DEFAULT 0,
  `dia_sexta` TINYINT(4) NOT NULL DEFAULT 0,
  `dia_sabado` TINYINT(4) NOT NULL DEFAULT 0,
  `dia_domingo` TINYINT(4) NOT NULL DEFAULT 0,
  `promocao_todas_condicoes` TINYINT(4) NOT NULL DEFAULT 0,
  `cor` VARCHAR(20) NULL DEFAULT '',
  `ordem` INT NULL DEFAULT 0,
  `combo` TINYINT(4) NOT NULL DEFAULT 0,
  `foto` LONGBLOB NULL DEFAULT NULL,
  `class_sped` VARCHAR(2) NULL DEFAULT '',
  `ncm_codigo` INT NULL DEFAULT 0,
  `ncm_alq_estadual` DECIMAL(5,2) NULL DEFAULT 0,
  `ncm_alq_federal` DECIMAL(5,2) NULL DEFAULT 0,
  `icms_origem` VARCHAR(2) NULL DEFAULT '',
  `icms_cst` VARCHAR(3) NULL DEFAULT '',
  `icms_alq` DECIMAL(5,2) NULL DEFAULT 0,
  `icms_st_mva` DECIMAL(15,4) NULL DEFAULT 0,
  `icms_red_bc` DECIMAL(5,2) NULL DEFAULT 0,
  `cest` VARCHAR(7) NULL DEFAULT '',
  `ipi_cst` VARCHAR(2) NULL DEFAULT '',
  `ipi_alq` DECIMAL(5,2) NULL DEFAULT 0,
  `pis_cst` VARCHAR(2) NULL DEFAULT '',
  `pis_alq` DECIMAL(15,4) NULL DEFAULT 0,
  `cofins_cst` VARCHAR(2) NULL DEFAULT '',
  `cofins_alq` DECIMAL(15,4) NULL DEFAULT 0,
  `cfop_estadual` VARCHAR(4) NULL DEFAULT '',
  `cfop_federal` VARCHAR(4) NULL DEFAULT '',
  `codigo_anp` VARCHAR(9) NULL DEFAULT '',
  `codigo_beneficio` VARCHAR(10) NULL DEFAULT '',
  `ind_escala` VARCHAR(1) NULL DEFAULT '',
  `cnpj_fab` VARCHAR(14) NULL DEFAULT '',
  `nuvemId` BIGINT NULL DEFAULT NULL,
  `impostoId` BIGINT NULL DEFAULT NULL,
  PRIMARY KEY (`cod_prod`),
  KEY `ix_cod_uni` (`cod_uni`),
  KEY `ix_cod_emb` (`cod_emb`),
  KEY `ix_cod_forn` (`cod_forn`),
  KEY `ix_id_grupo` (`id_grupo`),
  UNIQUE KEY `uq_nuvemId` (`nuvemId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `estoque` (
  `cod_prod` BIGINT NOT NULL,
  `estoque_prod` DECIMAL(15,4) NULL DEFAULT 0,
  `dt_vnd_prod` DATETIME NULL DEFAULT NULL,
  PRIMARY KEY (`cod_prod`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `estoque_ajustes` (
  `cod_ea` INT NOT NULL AUTO_INCREMENT,
  `cod_prod` BIGINT NULL DEFAULT 0,
  `data_ea` DATETIME NULL DEFAULT NULL,
  `qtd_ea` DECIMAL(15,4) NULL DEFAULT 0,
  `motivo_ea` VARCHAR(100) NULL DEFAULT '',
  `posicao_anterior` DECIMAL(15,4) NULL DEFAULT 0,
  `posicao_atual` DECIMAL(15,4) NULL DEFAULT 0,
  `cod_func` INT NULL DEFAULT NULL,
  `etiqueta` TINYINT(4) NULL DEFAULT 0,
  `numero_lote` VARCHAR(30) NULL DEFAULT NULL,
  `data_vencimento_lote` DATE NULL DEFAULT NULL,
  PRIMARY KEY (`cod_ea`),
  KEY `ix_cod_prod` (`cod_prod`),
  KEY `ix_cod_func` (`cod_func`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `alteracao_prod` (
  `cod_alt` INT NOT NULL AUTO_INCREMENT,
  `cod_prod` BIGINT NULL DEFAULT 0,
  `data_alt` DATETIME NULL DEFAULT NULL,
  `vlr_cst_prod` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_vnd_prod` DECIMAL(15,4) NULL DEFAULT 0,
  PRIMARY KEY (`cod_alt`),
  KEY `ix_cod_prod` (`cod_prod`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `grupo` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `path` VARCHAR(255) NULL DEFAULT '',
  `nome` VARCHAR(60) NULL DEFAULT '',
  `android` TINYINT(4) NOT NULL DEFAULT 0,
  `categoria` TINYINT(4) NOT NULL DEFAULT 0,
  `rodizio` TINYINT(4) NOT NULL DEFAULT 0,
  `cod_prod` BIGINT NULL DEFAULT NULL,
  `remove_prod` TEXT NULL DEFAULT NULL,
  `grupos_add` TEXT NULL DEFAULT NULL,
  `cor` VARCHAR(20) NULL DEFAULT '',
  `ordem` INT NULL DEFAULT 0,
  `foto` LONGBLOB NULL DEFAULT NULL,
  PRIMARY KEY (`id`),
  KEY `ix_cod_prod` (`cod_prod`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `embalagem` (
  `cod_emb` INT NOT NULL AUTO_INCREMENT,
  `desc_emb` VARCHAR(50) NULL DEFAULT '',
  PRIMARY KEY (`cod_emb`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `unidade_embalagem` (
  `cod_uni` INT NOT NULL AUTO_INCREMENT,
  `desc_uni` VARCHAR(20) NULL DEFAULT '',
  PRIMARY KEY (`cod_uni`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `unidade_venda` (
  `cod_uv` INT NOT NULL AUTO_INCREMENT,
  `desc_uv` VARCHAR(20) NULL DEFAULT '',
  PRIMARY KEY (`cod_uv`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `embalagem_compra` (
  `cod_emb_comp` INT NOT NULL AUTO_INCREMENT,
  `desc_emb_comp` VARCHAR(200) NULL DEFAULT '',
  `ean_emb_comp` VARCHAR(20) NULL DEFAULT '',
  `cod_prod` BIGINT NULL DEFAULT 0,
  `qtd_entrada_emb_comp` DECIMAL(15,4) NULL DEFAULT 0,
  `cod_nf` INT NULL DEFAULT NULL,
  `produto_automatico` TINYINT(4) NOT NULL DEFAULT 0,
  `dt_cad` DATETIME NULL DEFAULT NULL,
  `modoVincula` INT NULL DEFAULT 0,
  PRIMARY KEY (`cod_emb_comp`),
  KEY `ix_cod_prod` (`cod_prod`),
  KEY `ix_cod_nf` (`cod_nf`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `produto_combo` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `cod_prod_combo` BIGINT NULL DEFAULT 0,
  `cod_prod_item` BIGINT NULL DEFAULT 0,
  `preco_item` DECIMAL(15,4) NULL DEFAULT 0,
  PRIMARY KEY (`id`),
  KEY `ix_cod_prod_combo` (`cod_prod_combo`),
  KEY `ix_cod_prod_item` (`cod_prod_item`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `perguntas` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `descricao` VARCHAR(200) NULL DEFAULT '',
  `qtd_min` INT NULL DEFAULT 0,
  `qtd_max` INT NULL DEFAULT 0,
  `repetir_resposta` TINYINT(4) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `perguntas_respostas` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `id_pergunta` INT NULL DEFAULT 0,
  `cod_prod` BIGINT NULL DEFAULT NULL,
  `nome` VARCHAR(100) NULL DEFAULT '',
  `descricao` VARCHAR(200) NULL DEFAULT '',
  `valor` DECIMAL(15,4) NULL DEFAULT 0,
  `valor2` DECIMAL(15,4) NULL DEFAULT 0,
  `valor3` DECIMAL(15,4) NULL DEFAULT 0,
  `valor4` DECIMAL(15,4) NULL DEFAULT 0,
  PRIMARY KEY (`id`),
  KEY `ix_id_pergunta` (`id_pergunta`),
  KEY `ix_cod_prod` (`cod_prod`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `produto_perguntas` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `cod_prod` BIGINT NULL DEFAULT 0,
  `id_pergunta` INT NULL DEFAULT 0,
  PRIMARY KEY (`id`),
  KEY `ix_cod_prod` (`cod_prod`),
  KEY `ix_id_pergunta` (`id_pergunta`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `receita` (
  `cod_receita` INT NOT NULL AUTO_INCREMENT,
  `cod_prod` BIGINT NULL DEFAULT 0,
  `modo_fazer_receita` TEXT NULL DEFAULT '',
  `qtd_receita` DECIMAL(15,4) NULL DEFAULT 0,
  `dt_inclusao_receita` DATE NULL DEFAULT NULL,
  `dt_alteracao_receita` DATE NULL DEFAULT NULL,
  `baixa_venda` TINYINT(4) NOT NULL DEFAULT 0,
  PRIMARY KEY (`cod_receita`),
  KEY `ix_cod_prod` (`cod_prod`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `receita_itens` (
  `cod_receita_itens` INT NOT NULL AUTO_INCREMENT,
  `cod_receita` INT NULL DEFAULT 0,
  `cod_prod` BIGINT NULL DEFAULT 0,
  `qtd_prod_receita_itens` DECIMAL(15,4) NULL DEFAULT 0,
  PRIMARY KEY (`cod_receita_itens`),
  KEY `ix_cod_receita` (`cod_receita`),
  KEY `ix_cod_prod` (`cod_prod`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `comanda` (
  `cod_cmd` INT NOT NULL,
  `stt_cmd` INT NULL DEFAULT 0,
  `num_seq_ped` INT NULL DEFAULT NULL,
  `identificador_cmd` VARCHAR(40) NULL DEFAULT '',
  `numero_pessoas_cmd` INT NULL DEFAULT 0,
  `cod_cli` INT NULL DEFAULT NULL,
  `bloqueada` TINYINT(4) NOT NULL DEFAULT 0,
  `prepaga` TINYINT(4) NOT NULL DEFAULT 0,
  PRIMARY KEY (`cod_cmd`),
  KEY `ix_num_seq_ped` (`num_seq_ped`),
  KEY `ix_cod_cli` (`cod_cli`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `comanda_moeda` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `cod_cmd` INT NULL DEFAULT 0,
  `cod_moeda` INT NULL DEFAULT 0,
  `valor` DECIMAL(15,4) NULL DEFAULT 0,
  `cod_func` INT NULL DEFAULT 0,
  `pago_em` DATETIME NULL DEFAULT NULL,
  `num_abt_cx` INT NULL DEFAULT 0,
  PRIMARY KEY (`id`),
  KEY `ix_cod_cmd` (`cod_cmd`),
  KEY `ix_cod_moeda` (`cod_moeda`),
  KEY `ix_cod_func` (`cod_func`),
  KEY `ix_num_abt_cx` (`num_abt_cx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `comanda_nuvem` (
  `cmd` INT NOT NULL,
  `nsp` INT NULL DEFAULT NULL,
  `total` DECIMAL(15,4) NULL DEFAULT NULL,
  PRIMARY KEY (`cmd`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `pedido` (
  `num_seq_ped` INT NOT NULL AUTO_INCREMENT,
  `dt_ped` DATETIME NULL DEFAULT NULL,
  `total_bruto_ped` DECIMAL(15,4) NULL DEFAULT 0,
  `tipo_alt_ped` VARCHAR(2) NULL DEFAULT '',
  `valor_alt_ped` DECIMAL(15,4) NULL DEFAULT 0,
  `total_alt_ped` DECIMAL(15,4) NULL DEFAULT 0,
  `delivery_ped` INT NULL DEFAULT 0,
  `cmd_ped` INT NULL DEFAULT 0,
  `identificador_ped` VARCHAR(40) NULL DEFAULT '',
  `numero_pessoas_ped` INT NULL DEFAULT NULL,
  `contador_ped` INT NULL DEFAULT 0,
  `conferencia_mesa_ped` INT NULL DEFAULT NULL,
  `servico_ped` TINYINT(4) NOT NULL DEFAULT 0,
  `servico_vlr_ped` DECIMAL(15,4) NULL DEFAULT NULL,
  `cpf_cnpj` VARCHAR(18) NULL DEFAULT NULL,
  `ecf_coo` INT NULL DEFAULT NULL,
  `observacao` TEXT NULL DEFAULT NULL,
  `entregador` INT NULL DEFAULT NULL,
  `entregador_pago` TINYINT(4) NOT NULL DEFAULT 0,
  `entregador_saida` DATETIME NULL DEFAULT NULL,
  PRIMARY KEY (`num_seq_ped`),
  KEY `ix_entregador` (`entregador`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `itens` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `num_seq_ped` INT NULL DEFAULT 0,
  `pedIntId` INT NULL DEFAULT NULL,
  `vinculado_it` INT NULL DEFAULT 0,
  `vinculado_add_it` INT NULL DEFAULT 0,
  `tabela_it` INT NULL DEFAULT 0,
  `cod_prod` BIGINT NULL DEFAULT 0,
  `cod_func` INT NULL DEFAULT 0,
  `qtd_it` DECIMAL(15,4) NULL DEFAULT 0,
  `total_bruto_it` DECIMAL(15,4) NULL DEFAULT 0,
  `tipo_alt_it` VARCHAR(2) NULL DEFAULT '',
  `valor_alt_it` DECIMAL(15,4) NULL DEFAULT 0,
  `total_alt_it` DECIMAL(15,4) NULL DEFAULT 0,
  `total_final_it` DECIMAL(15,4) NULL DEFAULT 0,
  `valor_servico_it` DECIMAL(15,4) NULL DEFAULT NULL,
  `valor_alt_total_it` DECIMAL(15,4) NULL DEFAULT 0,
  `dt_hr_it` DATETIME NULL DEFAULT NULL,
  `deleta_it` TINYINT(4) NOT NULL DEFAULT 0,
  `dt_hr_del_it` DATETIME NULL DEFAULT NULL,
  `func_del_it` INT NULL DEFAULT NULL,
  `desc_prod` VARCHAR(200) NULL DEFAULT '',
  `valor_compra_it` DECIMAL(15,4) NULL DEFAULT 0,
  `valor_venda_it` DECIMAL(15,4) NULL DEFAULT 0,
  `paga_servico_it` TINYINT(4) NOT NULL DEFAULT 0,
  `impressora_it` INT NULL DEFAULT 0,
  `ecf_icms_it` VARCHAR(10) NULL DEFAULT '',
  `unidade_it` VARCHAR(10) NULL DEFAULT '',
  `ncm_codigo` INT NULL DEFAULT 0,
  `ncm_alq_estadual` DECIMAL(5,2) NULL DEFAULT 0,
  `ncm_alq_federal` DECIMAL(5,2) NULL DEFAULT 0,
  `icms_origem` VARCHAR(2) NULL DEFAULT '',
  `icms_cst` VARCHAR(3) NULL DEFAULT '',
  `icms_alq` DECIMAL(5,2) NULL DEFAULT 0,
  `icms_st_mva` DECIMAL(15,4) NULL DEFAULT 0,
  `icms_red_bc` DECIMAL(5,2) NULL DEFAULT 0,
  `cest` VARCHAR(7) NULL DEFAULT '',
  `ipi_cst` VARCHAR(2) NULL DEFAULT '',
  `ipi_alq` DECIMAL(5,2) NULL DEFAULT 0,
  `pis_cst` VARCHAR(2) NULL DEFAULT '',
  `pis_alq` DECIMAL(15,4) NULL DEFAULT 0,
  `cofins_cst` VARCHAR(2) NULL DEFAULT '',
  `cofins_alq` DECIMAL(15,4) NULL DEFAULT 0,
  `cfop_estadual` VARCHAR(4) NULL DEFAULT '',
  `cfop_federal` VARCHAR(4) NULL DEFAULT '',
  `codigo_anp` VARCHAR(9) NULL DEFAULT '',
  `codigo_beneficio` VARCHAR(10) NULL DEFAULT '',
  `ind_escala` VARCHAR(1) NULL DEFAULT '',
  `cnpj_fab` VARCHAR(14) NULL DEFAULT '',
  `comanda_original` INT NULL DEFAULT NULL,
  `lugar_mesa` INT NULL DEFAULT 0,
  `atendimento` INT NULL DEFAULT 0,
  `nuvemId` BIGINT NULL DEFAULT NULL,
  PRIMARY KEY (`id`),
  KEY `ix_num_seq_ped` (`num_seq_ped`),
  KEY `ix_pedIntId` (`pedIntId`),
  KEY `ix_cod_prod` (`cod_prod`),
  KEY `ix_cod_func` (`cod_func`),
  KEY `ix_func_del_it` (`func_del_it`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `kds` (
  `id` INT NOT NULL,
  `num_seq_ped` INT NULL DEFAULT 0,
  `data_envio` DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  `enviado` TINYINT(4) NULL DEFAULT NULL,
  `data_deletado` DATETIME NULL DEFAULT NULL,
  `enviado_deletado` TINYINT(4) NULL DEFAULT NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `entregadores` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `cod_cli` INT NULL DEFAULT 0,
  PRIMARY KEY (`id`),
  KEY `ix_cod_cli` (`cod_cli`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `movimento` (
  `cod_mov` INT NOT NULL AUTO_INCREMENT,
  `num_abt_cx` INT NULL DEFAULT NULL,
  `cod_tipo_mov` INT NULL DEFAULT 0,
  `num_seq_ped` INT NULL DEFAULT NULL,
  `cod_cli` INT NULL DEFAULT NULL,
  `valor_movimento` DECIMAL(15,4) NULL DEFAULT 0,
  `valor1` DECIMAL(15,4) NULL DEFAULT 0,
  `dt_hr_rec` DATETIME NULL DEFAULT NULL,
  `desc_mov` VARCHAR(255) NULL DEFAULT NULL,
  PRIMARY KEY (`cod_mov`),
  KEY `ix_num_abt_cx` (`num_abt_cx`),
  KEY `ix_cod_tipo_mov` (`cod_tipo_mov`),
  KEY `ix_num_seq_ped` (`num_seq_ped`),
  KEY `ix_cod_cli` (`cod_cli`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `movimento_moeda` (
  `cod_mov_moeda` INT NOT NULL AUTO_INCREMENT,
  `cod_mov` INT NULL DEFAULT 0,
  `cod_moeda` INT NULL DEFAULT 0,
  `valor` DECIMAL(15,4) NULL DEFAULT 0,
  PRIMARY KEY (`cod_mov_moeda`),
  KEY `ix_cod_mov` (`cod_mov`),
  KEY `ix_cod_moeda` (`cod_moeda`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `movimento_pix` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `cod_moeda` INT NULL DEFAULT 0,
  `num_seq_ped` INT NULL DEFAULT 0,
  `pedido_id` INT NULL DEFAULT 0,
  `qr_data` TEXT NULL DEFAULT '',
  `status` VARCHAR(30) NULL DEFAULT '',
  `valor` DECIMAL(15,4) NULL DEFAULT 0,
  `jsonStatus` TEXT NULL DEFAULT NULL,
  PRIMARY KEY (`id`),
  KEY `ix_cod_moeda` (`cod_moeda`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `movimento_nuvem` (
  `cod_mov` INT NOT NULL,
  `nuvemId` BIGINT NULL DEFAULT 0,
  PRIMARY KEY (`cod_mov`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `reserva` (
  `cod_reserva` INT NOT NULL AUTO_INCREMENT,
  `desc_reserva` VARCHAR(50) NULL DEFAULT '',
  PRIMARY KEY (`cod_reserva`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `titulo_reserva` (
  `cod_t` INT NULL DEFAULT 0,
  `cod_reserva` INT NULL DEFAULT 0,
  KEY `ix_cod_t` (`cod_t`),
  KEY `ix_cod_reserva` (`cod_reserva`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `tipo_movimento` (
  `cod_tipo_mov` INT NOT NULL,
  `desc_tipo_mov` VARCHAR(50) NULL DEFAULT '',
  PRIMARY KEY (`cod_tipo_mov`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `moeda` (
  `cod_moeda` INT NOT NULL AUTO_INCREMENT,
  `desc_moeda` VARCHAR(50) NULL DEFAULT '',
  `cod_sat` VARCHAR(2) NULL DEFAULT '',
  `ativo` TINYINT(4) NOT NULL DEFAULT 0,
  `sitef_funcao` VARCHAR(10) NULL DEFAULT '',
  `nuvemId` INT NULL DEFAULT NULL,
  `alteracao` DECIMAL(5,2) NULL DEFAULT 0,
  PRIMARY KEY (`cod_moeda`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `caixas` (
  `num_abt_cx` INT NOT NULL AUTO_INCREMENT,
  `cod_func` INT NULL DEFAULT 0,
  `num_cx` INT NULL DEFAULT NULL,
  `stt_cx` INT NULL DEFAULT 0,
  `vlr_ini_cx` DECIMAL(15,4) NULL DEFAULT 0,
  `dt_ini_cx` DATETIME NULL DEFAULT NULL,
  `dt_fim_cx` DATETIME NULL DEFAULT NULL,
  `vlr_proximo_cx` DECIMAL(15,4) NULL DEFAULT 0,
  `obs_cx` TEXT NULL DEFAULT NULL,
  `nuvemIdCaixa` INT NULL DEFAULT NULL,
  `nuvemFechado` TINYINT(4) NOT NULL DEFAULT 0,
  PRIMARY KEY (`num_abt_cx`),
  KEY `ix_cod_func` (`cod_func`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `caixas_informado` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `num_abt_cx` INT NULL DEFAULT 0,
  `cod_moeda` INT NULL DEFAULT 0,
  `valor_informado` DECIMAL(15,4) NULL DEFAULT 0,
  PRIMARY KEY (`id`),
  KEY `ix_num_abt_cx` (`num_abt_cx`),
  KEY `ix_cod_moeda` (`cod_moeda`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `caixas_contabilizado` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `num_abt_cx` INT NULL DEFAULT 0,
  `cod_moeda` INT NULL DEFAULT 0,
  `valor_contabilizado` DECIMAL(15,4) NULL DEFAULT 0,
  PRIMARY KEY (`id`),
  KEY `ix_num_abt_cx` (`num_abt_cx`),
  KEY `ix_cod_moeda` (`cod_moeda`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `conta` (
  `cod_conta` INT NOT NULL AUTO_INCREMENT,
  `cod_cc` INT NULL DEFAULT 0,
  `cod_forn` INT NULL DEFAULT 0,
  `id_centro_custo` INT NULL DEFAULT NULL,
  `valor_total_conta` DECIMAL(15,4) NULL DEFAULT 0,
  `numero_doc_conta` VARCHAR(30) NULL DEFAULT '',
  `numero_parcelas_conta` INT NULL DEFAULT 0,
  `data_emissao_conta` DATE NULL DEFAULT NULL,
  `data_cadastro_conta` DATE NULL DEFAULT NULL,
  `data_alteracao_conta` DATE NULL DEFAULT NULL,
  `desc_conta` VARCHAR(255) NULL DEFAULT '',
  PRIMARY KEY (`cod_conta`),
  KEY `ix_cod_cc` (`cod_cc`),
  KEY `ix_cod_forn` (`cod_forn`),
  KEY `ix_id_centro_custo` (`id_centro_custo`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `conta_itens` (
  `cod_ci` INT NOT NULL AUTO_INCREMENT,
  `cod_conta` INT NULL DEFAULT 0,
  `numero_parcela_ci` INT NULL DEFAULT 0,
  `cod_reserva` INT NULL DEFAULT NULL,
  `numero_ci` VARCHAR(30) NULL DEFAULT '',
  `valor_ci` DECIMAL(15,4) NULL DEFAULT 0,
  `data_vencimento_ci` DATE NULL DEFAULT NULL,
  `data_pagamento_ci` DATE NULL DEFAULT NULL,
  PRIMARY KEY (`cod_ci`),
  KEY `ix_cod_conta` (`cod_conta`),
  KEY `ix_cod_reserva` (`cod_reserva`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `conta_classificacao` (
  `cod_cc` INT NOT NULL AUTO_INCREMENT,
  `desc_cc` VARCHAR(50) NULL DEFAULT '',
  PRIMARY KEY (`cod_cc`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `centro_custo` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `nome` VARCHAR(50) NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `titulo` (
  `cod_t` INT NOT NULL AUTO_INCREMENT,
  `cod_cli` INT NULL DEFAULT 0,
  `cod_cc` INT NULL DEFAULT NULL,
  `cod_moeda` INT NULL DEFAULT NULL,
  `cod_c` INT NULL DEFAULT NULL,
  `titulo_vinculado_t` INT NULL DEFAULT NULL,
  `dt_emissao_t` DATE NULL DEFAULT NULL,
  `dt_vencimento_t` DATE NULL DEFAULT NULL,
  `dt_pagamento_t` DATETIME NULL DEFAULT NULL,
  `dt_credito_t` DATETIME NULL DEFAULT NULL,
  `vlr_bruto_t` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_alteracao_t` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_alterado_t` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_recebido_t` DECIMAL(15,4) NULL DEFAULT 0,
  `dt_baixa_t` DATE NULL DEFAULT NULL,
  `motivo_baixa_t` VARCHAR(255) NULL DEFAULT NULL,
  `descricao_t` VARCHAR(255) NULL DEFAULT '',
  `tipo_documento_t` VARCHAR(20) NULL DEFAULT '',
  `documento_t` INT NULL DEFAULT 0,
  `tipo_pagamento_t` VARCHAR(20) NULL DEFAULT NULL,
  `pagamento_t` INT NULL DEFAULT NULL,
  `nosso_numero` VARCHAR(30) NULL DEFAULT NULL,
  `status` INT NULL DEFAULT 0,
  PRIMARY KEY (`cod_t`),
  KEY `ix_cod_cli` (`cod_cli`),
  KEY `ix_cod_cc` (`cod_cc`),
  KEY `ix_cod_moeda` (`cod_moeda`),
  KEY `ix_cod_c` (`cod_c`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `cedente` (
  `cod_c` INT NOT NULL AUTO_INCREMENT,
  `cod_moeda` INT NULL DEFAULT 0,
  `cod_reserva` INT NULL DEFAULT 0,
  `tarifa_titulo_c` DECIMAL(15,4) NULL DEFAULT 0,
  `num_dias_c` INT NULL DEFAULT 0,
  `nome_c` VARCHAR(100) NULL DEFAULT '',
  `agencia_c` VARCHAR(10) NULL DEFAULT '',
  `conta_corrente_c` VARCHAR(20) NULL DEFAULT '',
  `cod_cedente_c` VARCHAR(20) NULL DEFAULT '',
  `banco` VARCHAR(5) NULL DEFAULT '',
  `carteira` VARCHAR(5) NULL DEFAULT '',
  `operacao` VARCHAR(5) NULL DEFAULT '',
  `modelo_remessa_c` VARCHAR(20) NULL DEFAULT '',
  `descricao_add_c` VARCHAR(255) NULL DEFAULT '',
  PRIMARY KEY (`cod_c`),
  KEY `ix_cod_moeda` (`cod_moeda`),
  KEY `ix_cod_reserva` (`cod_reserva`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `remessa_sequencia` (
  `id` INT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `tef_sequencia` (
  `id` INT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `sitef` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `operacao` INT NULL DEFAULT 0,
  `num_abt_cx` INT NULL DEFAULT NULL,
  `num_seq_ped` INT NULL DEFAULT NULL,
  `cod_moeda` INT NULL DEFAULT NULL,
  `valor` DECIMAL(15,4) NULL DEFAULT 0,
  `finaliza_sitef_interativo` INT NULL DEFAULT 0,
  `codigo_modalidade` VARCHAR(10) NULL DEFAULT '',
  `texto_modalidade` VARCHAR(100) NULL DEFAULT '',
  `descritivo_modalidade` VARCHAR(100) NULL DEFAULT '',
  `nsu_sitef` VARCHAR(20) NULL DEFAULT '',
  `nsu_host` VARCHAR(20) NULL DEFAULT '',
  `codigo_autorizacao` VARCHAR(20) NULL DEFAULT '',
  `data_hora` VARCHAR(20) NULL DEFAULT '',
  `codigo_rede` VARCHAR(10) NULL DEFAULT '',
  `nome_instituicao` VARCHAR(60) NULL DEFAULT '',
  `codigo_estabelecimento` VARCHAR(20) NULL DEFAULT '',
  `confirmacao_transacao` VARCHAR(60) NULL DEFAULT '',
  `nsu_original` VARCHAR(20) NULL DEFAULT '',
  `sequencia` INT NULL DEFAULT 0,
  `all_values` TEXT NULL DEFAULT NULL,
  PRIMARY KEY (`id`),
  KEY `ix_cod_moeda` (`cod_moeda`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `sitef_cdp` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `operacao` INT NULL DEFAULT 0,
  `appPedidoId` INT NULL DEFAULT 0,
  `valor` DECIMAL(15,4) NULL DEFAULT 0,
  `finaliza_sitef_interativo` INT NULL DEFAULT 0,
  `codigo_modalidade` VARCHAR(10) NULL DEFAULT '',
  `texto_modalidade` VARCHAR(100) NULL DEFAULT '',
  `descritivo_modalidade` VARCHAR(100) NULL DEFAULT '',
  `nsu_sitef` VARCHAR(20) NULL DEFAULT '',
  `nsu_host` VARCHAR(20) NULL DEFAULT '',
  `codigo_autorizacao` VARCHAR(20) NULL DEFAULT '',
  `data_hora` VARCHAR(20) NULL DEFAULT '',
  `codigo_rede` VARCHAR(10) NULL DEFAULT '',
  `nome_instituicao` VARCHAR(60) NULL DEFAULT '',
  `codigo_estabelecimento` VARCHAR(20) NULL DEFAULT '',
  `confirmacao_transacao` VARCHAR(60) NULL DEFAULT '',
  `nsu_original` VARCHAR(20) NULL DEFAULT '',
  `sequencia` INT NULL DEFAULT 0,
  `all_values` TEXT NULL DEFAULT NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `sat_cfe` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `num_seq_ped` INT NULL DEFAULT 0,
  `cancelamento` TINYINT(4) NOT NULL DEFAULT 0,
  `sessao` INT NULL DEFAULT 0,
  `sat_numero` INT NULL DEFAULT 0,
  `cfe_numero` INT NULL DEFAULT 0,
  `qr_code` TEXT NULL DEFAULT '',
  `data_emissao` DATETIME NULL DEFAULT NULL,
  `cancelado` TINYINT(4) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`),
  KEY `ix_num_seq_ped` (`num_seq_ped`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `sat_fila` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `num_seq_ped` INT NULL DEFAULT 0,
  `cpf_cnpj` VARCHAR(18) NULL DEFAULT '',
  `cancelamento` TINYINT(4) NOT NULL DEFAULT 0,
  `cod_tipo_mov` INT NULL DEFAULT 0,
  `pagamento` TEXT NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `nfce` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `num_seq_ped` INT NULL DEFAULT 0,
  `cnf` INT NULL DEFAULT 0,
  `online` TINYINT(4) NOT NULL DEFAULT 0,
  `serie` INT NULL DEFAULT 0,
  `numero` INT NULL DEFAULT 0,
  `status` VARCHAR(20) NULL DEFAULT '',
  `chave` VARCHAR(44) NULL DEFAULT '',
  `dhEmi` DATETIME NULL DEFAULT NULL,
  `nProt` VARCHAR(20) NULL DEFAULT '',
  `msg` TEXT NULL DEFAULT NULL,
  `cancelamento` VARCHAR(100) NULL DEFAULT NULL,
  `dhCont` DATETIME NULL DEFAULT NULL,
  `nuvemId` BIGINT NULL DEFAULT NULL,
  PRIMARY KEY (`id`),
  KEY `ix_num_seq_ped` (`num_seq_ped`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `nfce_inut` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `modelo` INT NULL DEFAULT 0,
  `serie` INT NULL DEFAULT 0,
  `nnf_ini` INT NULL DEFAULT 0,
  `nnf_fim` INT NULL DEFAULT 0,
  `xjust` VARCHAR(255) NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `nota_fiscal_eletronica_inut` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `modelo` INT NULL DEFAULT 0,
  `serie` INT NULL DEFAULT 0,
  `nnf_ini` INT NULL DEFAULT 0,
  `nnf_fim` INT NULL DEFAULT 0,
  `xjust` VARCHAR(255) NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `nfe_lotes` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `data` DATETIME NULL DEFAULT NULL,
  `erro` TEXT NULL DEFAULT NULL,
  `xml` LONGTEXT NULL DEFAULT NULL,
  `cnf` INT NULL DEFAULT 0,
  `mod` VARCHAR(2) NULL DEFAULT '',
  `serie` INT NULL DEFAULT 0,
  `nnf` INT NULL DEFAULT 0,
  `dhEmi` DATETIME NULL DEFAULT NULL,
  `tpNF` INT NULL DEFAULT 0,
  `chave` VARCHAR(44) NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `nota_fiscal_eletronica` (
  `cod_nfe` INT NOT NULL AUTO_INCREMENT,
  `cnf_nfe` INT NULL DEFAULT 0,
  `modelo_nfe` INT NULL DEFAULT 0,
  `serie_nfe` INT NULL DEFAULT 0,
  `numero_nfe` INT NULL DEFAULT 0,
  `dt_emissao_nfe` DATETIME NULL DEFAULT NULL,
  `tipo_doc_nfe` INT NULL DEFAULT 0,
  `dt_hr_saida_nfe` DATETIME NULL DEFAULT NULL,
  `forma_pgto_nfe` INT NULL DEFAULT NULL,
  `forma_emissao_nfe` INT NULL DEFAULT 0,
  `finalidade_nfe` INT NULL DEFAULT 0,
  `nat_ope_nfe` VARCHAR(60) NULL DEFAULT '',
  `cod_forn` INT NULL DEFAULT NULL,
  `cod_cli` INT NULL DEFAULT NULL,
  `cod_intermediador` INT NULL DEFAULT NULL,
  `situacao_nfe` VARCHAR(20) NULL DEFAULT '',
  `valor_total_nfe` DECIMAL(15,4) NULL DEFAULT 0,
  `desconto_nfe` DECIMAL(15,4) NULL DEFAULT 0,
  `frete_nfe` DECIMAL(15,4) NULL DEFAULT 0,
  `seguro_nfe` DECIMAL(15,4) NULL DEFAULT 0,
  `outras_despesas_nfe` DECIMAL(15,4) NULL DEFAULT 0,
  `chave_nfe` VARCHAR(44) NULL DEFAULT '',
  `protocolo_recepcao_nfe` VARCHAR(20) NULL DEFAULT '',
  `protocolo_uso_nfe` VARCHAR(20) NULL DEFAULT '',
  `carta_correcao_nfe` TEXT NULL DEFAULT '',
  `sequencia_cc_nfe` INT NULL DEFAULT 0,
  `cancelamento_nfe` VARCHAR(255) NULL DEFAULT '',
  `info_add_nfe` TEXT NULL DEFAULT '',
  `identificador_operacao_nfe` INT NULL DEFAULT 0,
  `identificador_ie_dest_nfe` INT NULL DEFAULT 0,
  `cod_transp` INT NULL DEFAULT NULL,
  `modFrete` INT NULL DEFAULT 0,
  `qVol` INT NULL DEFAULT 0,
  `esp` VARCHAR(30) NULL DEFAULT '',
  `marca` VARCHAR(30) NULL DEFAULT '',
  `nVol` VARCHAR(30) NULL DEFAULT '',
  `pesoL` DECIMAL(15,4) NULL DEFAULT 0,
  `pesoB` DECIMAL(15,4) NULL DEFAULT 0,
  `nfe_ref` VARCHAR(44) NULL DEFAULT '',
  `ind_final` INT NULL DEFAULT 0,
  `ind_pres` INT NULL DEFAULT 0,
  `obsCont` TEXT NULL DEFAULT '',
  `vAproxTribZero` TINYINT(4) NOT NULL DEFAULT 0,
  `titulos` TEXT NULL DEFAULT '',
  `pagamentos` TEXT NULL DEFAULT '',
  PRIMARY KEY (`cod_nfe`),
  KEY `ix_cod_forn` (`cod_forn`),
  KEY `ix_cod_cli` (`cod_cli`),
  KEY `ix_cod_intermediador` (`cod_intermediador`),
  KEY `ix_cod_transp` (`cod_transp`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `nota_fiscal_eletronica_itens` (
  `cod_nfei` INT NOT NULL AUTO_INCREMENT,
  `cod_nfe` INT NULL DEFAULT 0,
  `cod_prod` BIGINT NULL DEFAULT 0,
  `cProd` VARCHAR(60) NULL DEFAULT '',
  `descricao_nfei` VARCHAR(200) NULL DEFAULT '',
  `valor_unitario_nfei` DECIMAL(15,4) NULL DEFAULT 0,
  `quantidade_nfei` DECIMAL(15,4) NULL DEFAULT 0,
  `valor_total_nfei` DECIMAL(15,4) NULL DEFAULT 0,
  `desconto_nfei` DECIMAL(15,4) NULL DEFAULT 0,
  `frete_nfei` DECIMAL(15,4) NULL DEFAULT 0,
  `outro_nfei` DECIMAL(15,4) NULL DEFAULT 0,
  `unidade_nfei` VARCHAR(10) NULL DEFAULT '',
  `valor_imposto_nfei` DECIMAL(15,4) NULL DEFAULT 0,
  `pedidoCompra` VARCHAR(15) NULL DEFAULT '',
  `pedidoCompraItem` INT NULL DEFAULT 0,
  `vIPIDevol` DECIMAL(15,4) NULL DEFAULT 0,
  `ncm_codigo` INT NULL DEFAULT 0,
  `ncm_alq_estadual` DECIMAL(5,2) NULL DEFAULT 0,
  `ncm_alq_federal` DECIMAL(5,2) NULL DEFAULT 0,
  `icms_origem` VARCHAR(2) NULL DEFAULT '',
  `icms_cst` VARCHAR(3) NULL DEFAULT '',
  `icms_alq` DECIMAL(5,2) NULL DEFAULT 0,
  `icms_st_mva` DECIMAL(15,4) NULL DEFAULT 0,
  `icms_red_bc` DECIMAL(5,2) NULL DEFAULT 0,
  `cest` VARCHAR(7) NULL DEFAULT '',
  `ipi_cst` VARCHAR(2) NULL DEFAULT '',
  `ipi_alq` DECIMAL(5,2) NULL DEFAULT 0,
  `pis_cst` VARCHAR(2) NULL DEFAULT '',
  `pis_alq` DECIMAL(15,4) NULL DEFAULT 0,
  `cofins_cst` VARCHAR(2) NULL DEFAULT '',
  `cofins_alq` DECIMAL(15,4) NULL DEFAULT 0,
  `cfop_estadual` VARCHAR(4) NULL DEFAULT '',
  `cfop_federal` VARCHAR(4) NULL DEFAULT '',
  `codigo_anp` VARCHAR(9) NULL DEFAULT '',
  `codigo_beneficio` VARCHAR(10) NULL DEFAULT '',
  `ind_escala` VARCHAR(1) NULL DEFAULT '',
  `cnpj_fab` VARCHAR(14) NULL DEFAULT '',
  `automatico` TINYINT(4) NOT NULL DEFAULT 0,
  `icmsNormal` TINYINT(4) NOT NULL DEFAULT 0,
  `vBc` DECIMAL(15,4) NULL DEFAULT 0,
  `vIcms` DECIMAL(15,4) NULL DEFAULT 0,
  `pMva` DECIMAL(15,4) NULL DEFAULT 0,
  `vBcSt` DECIMAL(15,4) NULL DEFAULT 0,
  `pIcmsSt` DECIMAL(15,4) NULL DEFAULT 0,
  `vIcmsSt` DECIMAL(15,4) NULL DEFAULT 0,
  `vIpi` DECIMAL(15,4) NULL DEFAULT 0,
  `vPis` DECIMAL(15,4) NULL DEFAULT 0,
  `vCofins` DECIMAL(15,4) NULL DEFAULT 0,
  `pCredSN` DECIMAL(15,4) NULL DEFAULT 0,
  `vCredSN` DECIMAL(15,4) NULL DEFAULT 0,
  `pFcpDest` DECIMAL(15,4) NULL DEFAULT 0,
  `pICMSInterPart` DECIMAL(15,4) NULL DEFAULT 0,
  `vFcpDest` DECIMAL(15,4) NULL DEFAULT 0,
  `vIcmsUfDest` DECIMAL(15,4) NULL DEFAULT 0,
  `vIcmsUfRemet` DECIMAL(15,4) NULL DEFAULT 0,
  `vBCFCP` DECIMAL(15,4) NULL DEFAULT 0,
  `pFCP` DECIMAL(15,4) NULL DEFAULT 0,
  `vFCP` DECIMAL(15,4) NULL DEFAULT 0,
  `vBCFCPST` DECIMAL(15,4) NULL DEFAULT 0,
  `pFCPST` DECIMAL(15,4) NULL DEFAULT 0,
  `vFCPST` DECIMAL(15,4) NULL DEFAULT 0,
  PRIMARY KEY (`cod_nfei`),
  KEY `ix_cod_nfe` (`cod_nfe`),
  KEY `ix_cod_prod` (`cod_prod`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `orcamento_contato` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `cod_mov` INT NULL DEFAULT 0,
  `cod_func` INT NULL DEFAULT NULL,
  `data` DATETIME NULL DEFAULT NULL,
  `observacao` VARCHAR(255) NULL DEFAULT '',
  PRIMARY KEY (`id`),
  KEY `ix_cod_mov` (`cod_mov`),
  KEY `ix_cod_func` (`cod_func`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `pedido_integrador` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `integrador` INT NULL DEFAULT 0,
  `origem` INT NULL DEFAULT 0,
  `referencia` VARCHAR(64) NULL DEFAULT '',
  `referenciaCliente` VARCHAR(20) NULL DEFAULT '',
  `data` DATETIME NULL DEFAULT NULL,
  `valor` DECIMAL(15,4) NULL DEFAULT 0,
  `taxa` DECIMAL(15,4) NULL DEFAULT 0,
  `taxaEntrega` DECIMAL(15,4) NULL DEFAULT 0,
  `entregaLoja` TINYINT(4) NOT NULL DEFAULT 0,
  `pagamentoOnline` TINYINT(4) NOT NULL DEFAULT 0,
  `pagamento` VARCHAR(255) NULL DEFAULT '',
  `descontoIntegrador` DECIMAL(15,4) NULL DEFAULT 0,
  `descontoLoja` DECIMAL(15,4) NULL DEFAULT 0,
  `subTotal` DECIMAL(15,4) NULL DEFAULT 0,
  `json` LONGTEXT NULL DEFAULT '',
  `agendamento` DATETIME NULL DEFAULT NULL,
  `num_seq_ped` INT NULL DEFAULT NULL,
  `cancelado` TINYINT(4) NULL DEFAULT NULL,
  `evento` TEXT NULL DEFAULT NULL,
  PRIMARY KEY (`id`),
  KEY `ix_num_seq_ped` (`num_seq_ped`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `pedido_renvitia` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `uuid` VARCHAR(64) NULL DEFAULT '',
  `json` LONGTEXT NULL DEFAULT '',
  `data` DATETIME NULL DEFAULT NULL,
  `banco` TINYINT(4) NOT NULL DEFAULT 0,
  `catraca` TINYINT(4) NOT NULL DEFAULT 0,
  `producao` TINYINT(4) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `consultas_unimed` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `numero_carteira` VARCHAR(30) NULL DEFAULT '',
  `data` DATETIME NULL DEFAULT NULL,
  `nome_socio` VARCHAR(100) NULL DEFAULT '',
  `nome_dependente` VARCHAR(100) NULL DEFAULT '',
  `nome_medico` VARCHAR(100) NULL DEFAULT '',
  `contador` INT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `distancias` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `distancia` DECIMAL(15,4) NULL DEFAULT 0,
  `valor` DECIMAL(15,4) NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `bairros` (
  `bairro` VARCHAR(60) NOT NULL,
  `valor` DECIMAL(15,4) NULL DEFAULT 0,
  `nuvemId` BIGINT NULL DEFAULT NULL,
  PRIMARY KEY (`bairro`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `estado` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `uf` VARCHAR(2) NULL DEFAULT '',
  `icms_interestadual` DECIMAL(5,2) NULL DEFAULT 0,
  `icms_interno` DECIMAL(5,2) NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
-- NCM tax table (same shape as ncmDAO's own DDL; ncm.sql reloads it with data).
CREATE TABLE `ncm` (
  `ncm` INT NOT NULL,
  `ex` INT NULL DEFAULT NULL,
  `tipo` INT NULL DEFAULT NULL,
  `descricao` VARCHAR(10000) NULL DEFAULT NULL,
  `nacional` DECIMAL(5,2) NULL DEFAULT NULL,
  `importado` DECIMAL(5,2) NULL DEFAULT NULL,
  `estadual` DECIMAL(5,2) NULL DEFAULT NULL,
  `municipal` DECIMAL(5,2) NULL DEFAULT NULL,
  KEY `IDX_NCM` (`ncm`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ECF tax situations: only read by `select *` (no caller); kept as a code/description list.
CREATE TABLE `situacao_tributaria` (
  `codigo` VARCHAR(10) NOT NULL,
  `descricao` VARCHAR(100) NULL DEFAULT '',
  PRIMARY KEY (`codigo`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Reserve (safe) movements. The third column's name is not in the code (always inserted NULL).
-- saldo_mr is filled by trigger tg_movimento_reserva_saldo (previous balance + valor_mr).
CREATE TABLE `movimento_reserva` (
  `cod_mr` INT NOT NULL AUTO_INCREMENT,
  `cod_reserva` INT NULL DEFAULT 0,
  `cod_mov` INT NULL DEFAULT NULL,
  `data_mr` DATETIME NULL DEFAULT NULL,
  `desc_mr` VARCHAR(255) NULL DEFAULT '',
  `valor_mr` DECIMAL(15,4) NULL DEFAULT 0,
  `saldo_mr` DECIMAL(15,4) NULL DEFAULT 0,
  PRIMARY KEY (`cod_mr`),
  KEY `ix_cod_reserva` (`cod_reserva`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Reason of deleted items (written by sp_deleta_itens, read by senderItemDeletado).
CREATE TABLE `itens_deletados` (
  `id_item` INT NOT NULL,
  `motivo` VARCHAR(200) NULL DEFAULT '',
  `maquina` INT NULL DEFAULT NULL,
  `data` DATETIME NULL DEFAULT NULL,
  PRIMARY KEY (`id_item`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Service sequence numbers (sp_movimento_contador); the caixa 'zerar' deletes every row.
CREATE TABLE `movimento_contador` (
  `contador` INT NOT NULL,
  `num_seq_ped` INT NULL DEFAULT NULL,
  `data` DATETIME NULL DEFAULT NULL,
  PRIMARY KEY (`contador`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Supplier invoice header (written by sp_grava_nf, deleted by sp_deleta_entrada_nf).
CREATE TABLE `nota_fiscal` (
  `cod_nf` INT NOT NULL AUTO_INCREMENT,
  `cod_forn` INT NULL DEFAULT 0,
  `numero_nf` VARCHAR(20) NULL DEFAULT '',
  `serie_nf` VARCHAR(5) NULL DEFAULT '',
  `dt_emissao_nf` DATETIME NULL DEFAULT NULL,
  `dt_entrada_nf` DATETIME NULL DEFAULT NULL,
  `vlr_total_nf` DECIMAL(15,4) NULL DEFAULT 0,
  `bc_icms_st_nf` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_icms_st_nf` DECIMAL(15,4) NULL DEFAULT 0,
  `bc_icms_nf` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_icms_nf` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_ipi_nf` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_frete_nf` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_seguro_nf` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_despesa_nf` DECIMAL(15,4) NULL DEFAULT 0,
  `total_prod_nf` DECIMAL(15,4) NULL DEFAULT 0,
  `total_imposto_nf` DECIMAL(15,4) NULL DEFAULT 0,
  `total_desconto_nf` DECIMAL(15,4) NULL DEFAULT 0,
  PRIMARY KEY (`cod_nf`),
  KEY `ix_cod_forn` (`cod_forn`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Supplier invoice lines (written by sp_grava_nf_item); names follow BLL nota_fiscal_item.
CREATE TABLE `nota_fiscal_itens` (
  `cod_nf` INT NOT NULL,
  `num_it` INT NOT NULL,
  `cod_prod` BIGINT NULL DEFAULT 0,
  `qtd_emb_it` DECIMAL(15,4) NULL DEFAULT 0,
  `qtd_por_emb_it` DECIMAL(15,4) NULL DEFAULT 0,
  `qtd_it` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_unit_it` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_total_it` DECIMAL(15,4) NULL DEFAULT 0,
  `bc_icms_it` DECIMAL(15,4) NULL DEFAULT 0,
  `alq_imcs_it` DECIMAL(5,2) NULL DEFAULT 0,
  `vlr_icms_it` DECIMAL(15,4) NULL DEFAULT 0,
  `alq_ipi_it` DECIMAL(5,2) NULL DEFAULT 0,
  `vlr_ipi_it` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_desconto_it` DECIMAL(15,4) NULL DEFAULT 0,
  `bc_st` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_st` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_fcp_st` DECIMAL(15,4) NULL DEFAULT 0,
  `vlr_icms_deson` DECIMAL(15,4) NULL DEFAULT 0,
  `custo_antigo` DECIMAL(15,4) NULL DEFAULT 0,
  `venda_antigo` DECIMAL(15,4) NULL DEFAULT 0,
  `custo_novo` DECIMAL(15,4) NULL DEFAULT 0,
  `venda_novo` DECIMAL(15,4) NULL DEFAULT 0,
  `numero_lote` VARCHAR(30) NULL DEFAULT NULL,
  `data_vencimento_lote` DATE NULL DEFAULT NULL,
  PRIMARY KEY (`cod_nf`, `num_it`),
  KEY `ix_cod_prod` (`cod_prod`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------------------------------------
-- Triggers
-- ---------------------------------------------------------------------------------------------

DELIMITER $$

-- Reserve balance: every new movement carries the reserve's running balance.
CREATE TRIGGER tg_movimento_reserva_saldo BEFORE INSERT ON movimento_reserva
FOR EACH ROW
BEGIN
  SET NEW.saldo_mr = IFNULL((SELECT r.saldo_mr FROM movimento_reserva r
                             WHERE r.cod_reserva = NEW.cod_reserva
                             ORDER BY r.cod_mr DESC LIMIT 1), 0) + IFNULL(NEW.valor_mr, 0);
END$$

-- Price history: when cost or sale price changes, the old prices are kept in alteracao_prod
-- (dated when they had been set) and dt_alt_prod takes the time of the change.
CREATE TRIGGER tg_produto_preco BEFORE UPDATE ON produto
FOR EACH ROW
BEGIN
  IF NOT (NEW.preco_cst_prod <=> OLD.preco_cst_prod) OR NOT (NEW.preco_vnd_prod <=> OLD.preco_vnd_prod) THEN
    INSERT INTO alteracao_prod (cod_prod, data_alt, vlr_cst_prod, vlr_vnd_prod)
    VALUES (OLD.cod_prod, IFNULL(OLD.dt_alt_prod, IFNULL(OLD.dt_cad_prod, NOW())), OLD.preco_cst_prod, OLD.preco_vnd_prod);
    SET NEW.dt_alt_prod = NOW();
  END IF;
END$$

-- ---------------------------------------------------------------------------------------------
-- Functions
-- ---------------------------------------------------------------------------------------------

-- Next free negative comanda (delivery, integrator and PDV orders without a table): the free
-- negative comanda nearest to zero, else one below the lowest code in use, created here so the
-- number handed out is a comanda that exists.
CREATE FUNCTION comanda_negativa() RETURNS INT
NOT DETERMINISTIC MODIFIES SQL DATA
BEGIN
  DECLARE v_cmd INT;
  SET v_cmd = (SELECT MAX(c.cod_cmd) FROM comanda c
               WHERE c.cod_cmd < 0 AND c.num_seq_ped IS NULL AND c.stt_cmd = 0
                 AND NOT EXISTS (SELECT 1 FROM comanda_moeda m WHERE m.cod_cmd = c.cod_cmd));
  IF v_cmd IS NULL THEN
    SET v_cmd = LEAST(IFNULL((SELECT MIN(c.cod_cmd) FROM comanda c), 0), 0) - 1;
    INSERT INTO comanda (cod_cmd, stt_cmd) VALUES (v_cmd, 0);
  END IF;
  RETURN v_cmd;
END$$

-- Quantity for display without trailing zeros, decimal point kept ('2', '1.5', '-0.25') so
-- that reports can still SUM the text.
CREATE FUNCTION formataDecimal(x DECIMAL(30,10)) RETURNS VARCHAR(40)
DETERMINISTIC NO SQL
BEGIN
  IF x IS NULL THEN
    RETURN NULL;
  END IF;
  RETURN TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM CAST(CAST(x AS DECIMAL(30,4)) AS CHAR)));
END$$

-- Phone as (DD) NNNN-NNNN / (DD) NNNNN-NNNN; other lengths are returned as stored.
CREATE FUNCTION ftel(s VARCHAR(40)) RETURNS VARCHAR(40)
DETERMINISTIC NO SQL
BEGIN
  DECLARE d VARCHAR(40);
  IF s IS NULL THEN
    RETURN '';
  END IF;
  SET d = REGEXP_REPLACE(s, '[^0-9]', '');
  IF CHAR_LENGTH(d) = 10 THEN
    RETURN CONCAT('(', LEFT(d, 2), ') ', SUBSTRING(d, 3, 4), '-', RIGHT(d, 4));
  ELSEIF CHAR_LENGTH(d) = 11 THEN
    RETURN CONCAT('(', LEFT(d, 2), ') ', SUBSTRING(d, 3, 5), '-', RIGHT(d, 4));
  ELSEIF CHAR_LENGTH(d) = 8 THEN
    RETURN CONCAT(LEFT(d, 4), '-', RIGHT(d, 4));
  ELSEIF CHAR_LENGTH(d) = 9 THEN
    RETURN CONCAT(LEFT(d, 5), '-', RIGHT(d, 4));
  END IF;
  RETURN TRIM(s);
END$$

-- ---------------------------------------------------------------------------------------------
-- Helper procedures (aux_*), called only by the procedures below
-- ---------------------------------------------------------------------------------------------

-- Order totals from its live items: gross = sum of item altered totals; altered = gross + the
-- order adjustment (negative = discount).
CREATE PROCEDURE aux_totaliza_pedido(IN p_ped INT)
BEGIN
  UPDATE pedido p
     SET p.total_bruto_ped = (SELECT IFNULL(SUM(i.total_alt_it), 0) FROM itens i
                              WHERE i.num_seq_ped = p_ped AND i.deleta_it = 0),
         p.total_alt_ped = p.total_bruto_ped + IFNULL(p.valor_alt_ped, 0)
   WHERE p.num_seq_ped = p_ped;
END$$

-- Stock of an order's live items: p_sinal -1 takes them out (sale), +1 puts them back.
CREATE PROCEDURE aux_estoque_pedido(IN p_ped INT, IN p_sinal INT)
BEGIN
  INSERT INTO estoque (cod_prod, estoque_prod, dt_vnd_prod)
  SELECT DISTINCT i.cod_prod, 0, NULL FROM itens i
   WHERE i.num_seq_ped = p_ped AND i.deleta_it = 0
     AND NOT EXISTS (SELECT 1 FROM estoque e WHERE e.cod_prod = i.cod_prod);
  UPDATE estoque e
    JOIN (SELECT i.cod_prod, SUM(i.qtd_it) AS q FROM itens i
           WHERE i.num_seq_ped = p_ped AND i.deleta_it = 0 GROUP BY i.cod_prod) t
      ON t.cod_prod = e.cod_prod
     SET e.estoque_prod = e.estoque_prod + p_sinal * t.q,
         e.dt_vnd_prod = IF(p_sinal < 0, NOW(), e.dt_vnd_prod);
END$$

-- Frees every comanda holding the order (and its partial payments, already part of the movement).
CREATE PROCEDURE aux_libera_comanda(IN p_ped INT)
BEGIN
  DELETE cm FROM comanda_moeda cm JOIN comanda c ON c.cod_cmd = cm.cod_cmd WHERE c.num_seq_ped = p_ped;
  UPDATE comanda c
     SET c.num_seq_ped = NULL, c.stt_cmd = 0, c.identificador_cmd = '', c.numero_pessoas_cmd = 0, c.cod_cli = NULL
   WHERE c.num_seq_ped = p_ped;
END$$

-- The order of a comanda, created when the comanda has none (the comanda row too).
-- p_maquina NULL = ignore which machine holds it; otherwise a comanda held by another machine
-- is refused. p_abre = 1 marks it as held by p_maquina.
CREATE PROCEDURE aux_pedido_comanda(IN p_cmd INT, IN p_maquina INT, IN p_abre INT, OUT p_ped INT, OUT p_msg VARCHAR(255))
proc: BEGIN
  DECLARE v_stt INT;
  SET p_msg = 'erro';
  INSERT INTO comanda (cod_cmd, stt_cmd)
  SELECT p_cmd, 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM comanda c WHERE c.cod_cmd = p_cmd);
  SELECT c.stt_cmd, c.num_seq_ped INTO v_stt, p_ped FROM comanda c WHERE c.cod_cmd = p_cmd FOR UPDATE;
  IF p_maquina IS NOT NULL AND IFNULL(v_stt, 0) <> 0 AND v_stt <> p_maquina THEN
    SET p_msg = CONCAT('Comanda ', p_cmd, ' aberta na maquina ', v_stt);
    LEAVE proc;
  END IF;
  IF p_ped IS NULL THEN
    INSERT INTO pedido (dt_ped, total_bruto_ped, tipo_alt_ped, valor_alt_ped, total_alt_ped, delivery_ped, cmd_ped,
                        identificador_ped, numero_pessoas_ped, contador_ped, servico_ped)
    SELECT NOW(), 0, '', 0, 0, 0, p_cmd, IFNULL(c.identificador_cmd, ''), IFNULL(c.numero_pessoas_cmd, 0), 0, 0
      FROM comanda c WHERE c.cod_cmd = p_cmd;
    SET p_ped = LAST_INSERT_ID();
    UPDATE comanda c SET c.num_seq_ped = p_ped WHERE c.cod_cmd = p_cmd;
  END IF;
  IF p_abre = 1 AND IFNULL(p_maquina, 0) > 0 THEN
    UPDATE comanda c SET c.stt_cmd = p_maquina WHERE c.cod_cmd = p_cmd;
  END IF;
  SET p_msg = 'ok';
END$$

-- Copies the live items of order p_origem into order p_destino (links between items are
-- renumbered). p_vendedor NULL keeps the seller. p_reprecifica = 1 takes today's product price
-- of the item's price table and drops item discounts.
CREATE PROCEDURE aux_copia_itens(IN p_origem INT, IN p_destino INT, IN p_cmd INT, IN p_vendedor INT, IN p_reprecifica INT)
BEGIN
  DECLARE v_fim INT DEFAULT 0;
  DECLARE v_id INT;
  DECLARE cur CURSOR FOR SELECT i.id FROM itens i WHERE i.num_seq_ped = p_origem AND i.deleta_it = 0 ORDER BY i.id;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_fim = 1;

  DROP TEMPORARY TABLE IF EXISTS aux_mapa_itens;
  CREATE TEMPORARY TABLE aux_mapa_itens (id_antigo INT NOT NULL PRIMARY KEY, id_novo INT NOT NULL);

  OPEN cur;
  le: LOOP
    FETCH cur INTO v_id;
    IF v_fim = 1 THEN
      LEAVE le;
    END IF;
    INSERT INTO itens (num_seq_ped, pedIntId, vinculado_it, vinculado_add_it, tabela_it, cod_prod, cod_func, qtd_it,
                       total_bruto_it, tipo_alt_it, valor_alt_it, total_alt_it, total_final_it, valor_servico_it,
                       valor_alt_total_it, dt_hr_it, deleta_it, desc_prod, valor_compra_it, valor_venda_it,
                       paga_servico_it, impressora_it, ecf_icms_it, unidade_it,
                       ncm_codigo, ncm_alq_estadual, ncm_alq_federal, icms_origem, icms_cst, icms_alq, icms_st_mva,
                       icms_red_bc, cest, ipi_cst, ipi_alq, pis_cst, pis_alq, cofins_cst, cofins_alq, cfop_estadual,
                       cfop_federal, codigo_anp, codigo_beneficio, ind_escala, cnpj_fab,
                       comanda_original, lugar_mesa, atendimento)
    SELECT p_destino, NULL, i.vinculado_it, i.vinculado_add_it, i.tabela_it, i.cod_prod, IFNULL(p_vendedor, i.cod_func), i.qtd_it,
           i.total_bruto_it, i.tipo_alt_it, i.valor_alt_it, i.total_alt_it, i.total_final_it, NULL,
           0, NOW(), 0, i.desc_prod, i.valor_compra_it, i.valor_venda_it,
           i.paga_servico_it, i.impressora_it, i.ecf_icms_it, i.unidade_it,
           i.ncm_codigo, i.ncm_alq_estadual, i.ncm_alq_federal, i.icms_origem, i.icms_cst, i.icms_alq, i.icms_st_mva,
           i.icms_red_bc, i.cest, i.ipi_cst, i.ipi_alq, i.pis_cst, i.pis_alq, i.cofins_cst, i.cofins_alq, i.cfop_estadual,
           i.cfop_federal, i.codigo_anp, i.codigo_beneficio, i.ind_escala, i.cnpj_fab,
           p_cmd, i.lugar_mesa, i.atendimento
      FROM itens i WHERE i.id = v_id;
    INSERT INTO aux_mapa_itens VALUES (v_id, LAST_INSERT_ID());
  END LOOP;
  CLOSE cur;

  UPDATE itens i JOIN aux_mapa_itens m ON i.vinculado_it = m.id_antigo
     SET i.vinculado_it = m.id_novo WHERE i.num_seq_ped = p_destino;
  UPDATE itens i JOIN aux_mapa_itens m ON i.vinculado_add_it = m.id_antigo
     SET i.vinculado_add_it = m.id_novo WHERE i.num_seq_ped = p_destino;

  IF p_reprecifica = 1 THEN
    UPDATE itens i JOIN aux_mapa_itens m ON i.id = m.id_novo JOIN produto p ON p.cod_prod = i.cod_prod
       SET i.valor_venda_it = CASE i.tabela_it
                                WHEN 1 THEN IF(p.preco_vnd2_prod > 0, p.preco_vnd2_prod, p.preco_vnd_prod)
                                WHEN 2 THEN IF(p.preco_vnd3_prod > 0, p.preco_vnd3_prod, p.preco_vnd_prod)
                                WHEN 3 THEN IF(p.preco_vnd4_prod > 0, p.preco_vnd4_prod, p.preco_vnd_prod)
                                ELSE p.preco_vnd_prod END
     WHERE p.preco_vnd_prod > 0;
    UPDATE itens i
       SET i.total_bruto_it = ROUND(i.qtd_it * i.valor_venda_it, 2),
           i.total_alt_it = i.total_bruto_it,
           i.total_final_it = i.total_bruto_it,
           i.tipo_alt_it = '',
           i.valor_alt_it = 0
     WHERE i.id IN (SELECT m.id_novo FROM aux_mapa_itens m);
  END IF;

  DROP TEMPORARY TABLE IF EXISTS aux_mapa_itens;
  CALL aux_totaliza_pedido(p_destino);
END$$

-- Core of sp_movimento, without transaction (also used by sp_pedido_integrador).
-- Writes the movement and its currency rows, closes the order (adjustment, service, sequence,
-- stock) and frees its comanda. Movement types: 1 venda, 2 venda correntista, 3 recebimento
-- correntista, 4 consumo, 5 perda, 6 vale, 7 sangria, 8 pagamento, 9 devolucao, 10 crediario,
-- 11 suprimento, 12 recebimento crediario, 13 devolucao correntista, 14 orcamento, 15 extravio.
CREATE PROCEDURE aux_movimento(
  IN p_cancelamento INT, IN p_abt INT, IN p_tipo INT, IN p_ped INT, IN p_cli INT, IN p_vlr DECIMAL(15,4),
  IN p_valor1 DECIMAL(15,4), IN p_cmd INT, IN p_cpf VARCHAR(18), IN p_tipo_alt VARCHAR(2), IN p_desconto DECIMAL(15,4),
  IN p_pct_desconto DECIMAL(20,10), IN p_pagou_servico INT, IN p_pct_servico DECIMAL(20,10), IN p_vlr_servico DECIMAL(15,4),
  IN p_ultimo INT, IN p_descricao VARCHAR(255), IN p_class INT, IN p_mov_moeda TEXT,
  INOUT p_sequencia INT, OUT p_mov INT, OUT p_data DATETIME, OUT p_msg VARCHAR(255))
proc: BEGIN
  DECLARE v_ultimo INT;
  DECLARE v_conta INT;
  SET p_msg = 'erro';
  SET p_data = NOW();
  IF p_abt = 0 THEN SET p_abt = NULL; END IF;
  IF p_ped = 0 THEN SET p_ped = NULL; END IF;
  IF p_cli = 0 THEN SET p_cli = NULL; END IF;

  IF p_ped IS NOT NULL AND EXISTS (SELECT 1 FROM movimento m WHERE m.num_seq_ped = p_ped) THEN
    SET p_msg = CONCAT('Pedido ', p_ped, ' ja possui movimento!');
    LEAVE proc;
  END IF;

  -- Customer account: the balance the caixa computed (valor1) must start from the latest
  -- account movement, else another terminal changed it meanwhile.
  IF IFNULL(p_cancelamento, 0) = 0 AND p_cli IS NOT NULL AND p_tipo IN (2, 3, 6, 13) THEN
    SET v_ultimo = (SELECT MAX(m.cod_mov) FROM movimento m WHERE m.cod_cli = p_cli AND m.cod_tipo_mov IN (2, 3, 6, 13));
    IF IFNULL(v_ultimo, 0) <> IFNULL(p_ultimo, 0) THEN
      SET p_msg = 'O saldo do cliente foi alterado em outro terminal. Refaca a operacao.';
      LEAVE proc;
    END IF;
  END IF;

  INSERT INTO movimento (num_abt_cx, cod_tipo_mov, num_seq_ped, cod_cli, valor_movimento, valor1, dt_hr_rec, desc_mov)
  VALUES (p_abt, p_tipo, p_ped, p_cli, IFNULL(p_vlr, 0), IFNULL(p_valor1, 0), p_data, p_descricao);
  SET p_mov = LAST_INSERT_ID();

  -- Currency rows arrive as '(null,idMov,cod_moeda,valor),...'.
  IF IFNULL(p_mov_moeda, '') <> '' THEN
    SET @aux_sql = CONCAT('INSERT INTO movimento_moeda VALUES ', REPLACE(p_mov_moeda, 'idMov', p_mov));
    PREPARE aux_stmt FROM @aux_sql;
    EXECUTE aux_stmt;
    DEALLOCATE PREPARE aux_stmt;
  END IF;

  -- Supplier payment from the drawer with a classification is also kept as a paid bill.
  IF p_tipo = 8 AND IFNULL(p_class, 0) > 0 THEN
    INSERT INTO conta VALUES (NULL, p_class, IFNULL(p_cli, 1), NULL, ABS(IFNULL(p_vlr, 0)), '', 1,
                              CURDATE(), CURDATE(), NULL, IFNULL(p_descricao, ''));
    SET v_conta = LAST_INSERT_ID();
    INSERT INTO conta_itens VALUES (NULL, v_conta, 1, NULL, '', ABS(IFNULL(p_vlr, 0)), CURDATE(), CURDATE());
  END IF;

  IF p_ped IS NOT NULL THEN
    UPDATE itens i
       SET i.valor_alt_total_it = ROUND(i.total_alt_it * IFNULL(p_pct_desconto, 0), 2),
           i.valor_servico_it = IF(IFNULL(p_pagou_servico, 0) = 1 AND i.paga_servico_it = 1,
                                   ROUND(i.total_alt_it * IFNULL(p_pct_servico, 0), 2), 0)
     WHERE i.num_seq_ped = p_ped AND i.deleta_it = 0;
    CALL aux_totaliza_pedido(p_ped);
    UPDATE pedido p
       SET p.tipo_alt_ped = IFNULL(p_tipo_alt, ''),
           p.valor_alt_ped = IFNULL(p_desconto, 0),
           p.total_alt_ped = p.total_bruto_ped + IFNULL(p_desconto, 0),
           p.servico_ped = IFNULL(p_pagou_servico, 0),
           p.servico_vlr_ped = p_vlr_servico,
           p.cpf_cnpj = IF(IFNULL(p_cpf, '') = '', p.cpf_cnpj, p_cpf),
           p.contador_ped = IF(IFNULL(p_sequencia, 0) > 0, p_sequencia, p.contador_ped)
     WHERE p.num_seq_ped = p_ped;
    SET p_sequencia = (SELECT p.contador_ped FROM pedido p WHERE p.num_seq_ped = p_ped);

    IF p_tipo IN (1, 2, 4, 5, 10, 15) THEN
      CALL aux_estoque_pedido(p_ped, -1);
    ELSEIF p_tipo IN (9, 13) THEN
      CALL aux_estoque_pedido(p_ped, 1);
    END IF;

    CALL aux_libera_comanda(p_ped);
  END IF;
  SET p_sequencia = IFNULL(p_sequencia, 0);
  SET p_msg = 'ok';
END$$

-- ---------------------------------------------------------------------------------------------
-- Procedures called by the code (parameter names are bound by name)
-- ---------------------------------------------------------------------------------------------

-- Sells one item into the comanda's order (created when pedido = 0). Runs inside the caller's
-- transaction; sp_vende_item_tarnsaction is the same with its own transaction.
CREATE PROCEDURE sp_vende_item(
  INOUT pedido INT, IN atendimento INT, IN pedIntId INT, IN delivery INT, IN vinculado INT, IN vinculado_add INT,
  IN tabela INT, IN comanda INT, IN produto BIGINT, IN func INT, IN quantidade DECIMAL(15,4), IN total DECIMAL(15,4),
  IN desc_prod VARCHAR(200), IN valor_compra DECIMAL(15,4), IN valor_venda DECIMAL(15,4), IN paga_servico INT,
  IN impressora INT, IN ecf_alq VARCHAR(10), IN unidade VARCHAR(10), IN lugar INT, IN ncm INT,
  IN ncmAlqE DECIMAL(5,2), IN ncmAlqF DECIMAL(5,2), IN icmsOrigem VARCHAR(2), IN icmsCst VARCHAR(3),
  IN icmsAlq DECIMAL(5,2), IN icmsMva DECIMAL(15,4), IN icmsRedBc DECIMAL(5,2), IN cest VARCHAR(7),
  IN ipiCst VARCHAR(2), IN ipiAlq DECIMAL(5,2), IN pisCst VARCHAR(2), IN pisAlq DECIMAL(15,4),
  IN cofinsCst VARCHAR(2), IN cofinsAlq DECIMAL(15,4), IN cfopE VARCHAR(4), IN cfopF VARCHAR(4),
  IN codAnp VARCHAR(9), IN codBenef VARCHAR(10), IN indEscala VARCHAR(1), IN cnpjFab VARCHAR(14),
  OUT msg VARCHAR(255), OUT idItem INT, OUT data_item DATETIME)
BEGIN
  DECLARE v_ped INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
  END;
  SET msg = 'erro';
  SET data_item = NOW();
  SET v_ped = IF(IFNULL(pedido, 0) > 0, pedido, NULL);

  INSERT INTO comanda (cod_cmd, stt_cmd)
  SELECT comanda, 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM comanda c WHERE c.cod_cmd = comanda);
  IF v_ped IS NULL THEN
    SET v_ped = (SELECT c.num_seq_ped FROM comanda c WHERE c.cod_cmd = comanda);
  END IF;
  IF v_ped IS NULL THEN
    INSERT INTO pedido (dt_ped, total_bruto_ped, tipo_alt_ped, valor_alt_ped, total_alt_ped, delivery_ped, cmd_ped,
                        identificador_ped, numero_pessoas_ped, contador_ped, servico_ped)
    SELECT NOW(), 0, '', 0, 0, IFNULL(delivery, 0), comanda, IFNULL(c.identificador_cmd, ''), IFNULL(c.numero_pessoas_cmd, 0), 0, 0
      FROM comanda c WHERE c.cod_cmd = comanda;
    SET v_ped = LAST_INSERT_ID();
  END IF;
  UPDATE comanda c SET c.num_seq_ped = v_ped WHERE c.cod_cmd = comanda AND c.num_seq_ped IS NULL;

  INSERT INTO itens (num_seq_ped, pedIntId, vinculado_it, vinculado_add_it, tabela_it, cod_prod, cod_func, qtd_it,
                     total_bruto_it, tipo_alt_it, valor_alt_it, total_alt_it, total_final_it, valor_servico_it,
                     valor_alt_total_it, dt_hr_it, deleta_it, desc_prod, valor_compra_it, valor_venda_it,
                     paga_servico_it, impressora_it, ecf_icms_it, unidade_it,
                     ncm_codigo, ncm_alq_estadual, ncm_alq_federal, icms_origem, icms_cst, icms_alq, icms_st_mva,
                     icms_red_bc, cest, ipi_cst, ipi_alq, pis_cst, pis_alq, cofins_cst, cofins_alq, cfop_estadual,
                     cfop_federal, codigo_anp, codigo_beneficio, ind_escala, cnpj_fab,
                     comanda_original, lugar_mesa, atendimento)
  VALUES (v_ped, NULLIF(pedIntId, 0), IFNULL(vinculado, 0), IFNULL(vinculado_add, 0), IFNULL(tabela, 0), produto, func, quantidade,
          total, '', 0, total, total, NULL,
          0, data_item, 0, desc_prod, IFNULL(valor_compra, 0), IFNULL(valor_venda, 0),
          IFNULL(paga_servico, 0), IFNULL(impressora, 0), IFNULL(ecf_alq, ''), IFNULL(unidade, ''),
          IFNULL(ncm, 0), IFNULL(ncmAlqE, 0), IFNULL(ncmAlqF, 0), IFNULL(icmsOrigem, ''), IFNULL(icmsCst, ''), IFNULL(icmsAlq, 0), IFNULL(icmsMva, 0),
          IFNULL(icmsRedBc, 0), IFNULL(cest, ''), IFNULL(ipiCst, ''), IFNULL(ipiAlq, 0), IFNULL(pisCst, ''), IFNULL(pisAlq, 0), IFNULL(cofinsCst, ''), IFNULL(cofinsAlq, 0), IFNULL(cfopE, ''),
          IFNULL(cfopF, ''), IFNULL(codAnp, ''), IFNULL(codBenef, ''), IFNULL(indEscala, ''), IFNULL(cnpjFab, ''),
          comanda, IFNULL(lugar, 0), IFNULL(atendimento, 0));
  SET idItem = LAST_INSERT_ID();

  CALL aux_totaliza_pedido(v_ped);
  SET pedido = v_ped;
  SET msg = 'ok';
END$$

CREATE PROCEDURE sp_vende_item_tarnsaction(
  INOUT pedido INT, IN atendimento INT, IN pedIntId INT, IN delivery INT, IN vinculado INT, IN vinculado_add INT,
  IN tabela INT, IN comanda INT, IN produto BIGINT, IN func INT, IN quantidade DECIMAL(15,4), IN total DECIMAL(15,4),
  IN desc_prod VARCHAR(200), IN valor_compra DECIMAL(15,4), IN valor_venda DECIMAL(15,4), IN paga_servico INT,
  IN impressora INT, IN ecf_alq VARCHAR(10), IN unidade VARCHAR(10), IN lugar INT, IN ncm INT,
  IN ncmAlqE DECIMAL(5,2), IN ncmAlqF DECIMAL(5,2), IN icmsOrigem VARCHAR(2), IN icmsCst VARCHAR(3),
  IN icmsAlq DECIMAL(5,2), IN icmsMva DECIMAL(15,4), IN icmsRedBc DECIMAL(5,2), IN cest VARCHAR(7),
  IN ipiCst VARCHAR(2), IN ipiAlq DECIMAL(5,2), IN pisCst VARCHAR(2), IN pisAlq DECIMAL(15,4),
  IN cofinsCst VARCHAR(2), IN cofinsAlq DECIMAL(15,4), IN cfopE VARCHAR(4), IN cfopF VARCHAR(4),
  IN codAnp VARCHAR(9), IN codBenef VARCHAR(10), IN indEscala VARCHAR(1), IN cnpjFab VARCHAR(14),
  OUT msg VARCHAR(255), OUT idItem INT, OUT data_item DATETIME)
BEGIN
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  START TRANSACTION;
  CALL sp_vende_item(pedido, atendimento, pedIntId, delivery, vinculado, vinculado_add, tabela, comanda, produto, func,
                     quantidade, total, desc_prod, valor_compra, valor_venda, paga_servico, impressora, ecf_alq, unidade,
                     lugar, ncm, ncmAlqE, ncmAlqF, icmsOrigem, icmsCst, icmsAlq, icmsMva, icmsRedBc, cest, ipiCst, ipiAlq,
                     pisCst, pisAlq, cofinsCst, cofinsAlq, cfopE, cfopF, codAnp, codBenef, indEscala, cnpjFab,
                     msg, idItem, data_item);
  IF msg = 'ok' THEN
    COMMIT;
  ELSE
    ROLLBACK;
  END IF;
END$$

-- Releases the previous comanda of this machine and takes the new one. msg 'ok', or the number
-- of the machine already holding the new comanda.
CREATE PROCEDURE sp_abre_comanda(IN anterior INT, IN nova INT, IN numero_maquina INT, OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_stt INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  START TRANSACTION;
  IF nova IS NOT NULL AND nova <> 0 THEN
    SELECT c.stt_cmd INTO v_stt FROM comanda c WHERE c.cod_cmd = nova FOR UPDATE;
    IF IFNULL(v_stt, 0) <> 0 AND v_stt <> numero_maquina THEN
      ROLLBACK;
      SET msg = CAST(v_stt AS CHAR);
      LEAVE proc;
    END IF;
  END IF;
  IF anterior IS NOT NULL AND anterior <> IFNULL(nova, 0) THEN
    UPDATE comanda c SET c.stt_cmd = 0 WHERE c.cod_cmd = anterior AND c.stt_cmd = numero_maquina;
  END IF;
  IF nova IS NOT NULL AND nova <> 0 THEN
    IF v_stt IS NULL THEN
      INSERT INTO comanda (cod_cmd, stt_cmd) VALUES (nova, numero_maquina);
    ELSE
      UPDATE comanda c SET c.stt_cmd = numero_maquina WHERE c.cod_cmd = nova;
    END IF;
  END IF;
  COMMIT;
  SET msg = 'ok';
END$$

-- Marks items of a comanda as deleted (itens: text list '(1,2,3)'), keeps the reason, updates
-- the order total and frees the comanda when no live item is left.
CREATE PROCEDURE sp_deleta_itens(IN func INT, IN comanda INT, IN prepaga INT, IN itens TEXT, IN maquina INT,
                                 IN motivo VARCHAR(200), OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_ped INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  SET v_ped = (SELECT c.num_seq_ped FROM comanda c WHERE c.cod_cmd = comanda);
  IF v_ped IS NULL THEN
    SET msg = CONCAT('Comanda ', comanda, ' sem pedido aberto.');
    LEAVE proc;
  END IF;
  START TRANSACTION;
  SET @aux_func = func;
  SET @aux_motivo = motivo;
  SET @aux_maquina = maquina;
  SET @aux_sql = CONCAT('REPLACE INTO itens_deletados (id_item, motivo, maquina, data) ',
                        'SELECT i.id, @aux_motivo, @aux_maquina, NOW() FROM itens i WHERE i.deleta_it = 0 AND i.num_seq_ped = ',
                        v_ped, ' AND i.id IN ', itens);
  PREPARE aux_stmt FROM @aux_sql;
  EXECUTE aux_stmt;
  DEALLOCATE PREPARE aux_stmt;
  SET @aux_sql = CONCAT('UPDATE itens i SET i.deleta_it = 1, i.dt_hr_del_it = NOW(), i.func_del_it = @aux_func ',
                        'WHERE i.deleta_it = 0 AND i.num_seq_ped = ', v_ped, ' AND i.id IN ', itens);
  PREPARE aux_stmt FROM @aux_sql;
  EXECUTE aux_stmt;
  DEALLOCATE PREPARE aux_stmt;
  CALL aux_totaliza_pedido(v_ped);
  IF NOT EXISTS (SELECT 1 FROM itens i WHERE i.num_seq_ped = v_ped AND i.deleta_it = 0) THEN
    UPDATE comanda c SET c.num_seq_ped = NULL WHERE c.cod_cmd = comanda;
  END IF;
  COMMIT;
  SET msg = 'ok';
END$$

-- Moves items (text list '(1,2,3)') from comanda1's order to comanda2's order.
CREATE PROCEDURE sp_transfere_itens(IN comanda1 INT, IN comanda2 INT, IN itens TEXT, IN maquina INT, OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_ped1 INT;
  DECLARE v_ped2 INT;
  DECLARE v_msg VARCHAR(255);
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  IF comanda1 = comanda2 THEN
    SET msg = 'Comandas de origem e destino iguais.';
    LEAVE proc;
  END IF;
  SET v_ped1 = (SELECT c.num_seq_ped FROM comanda c WHERE c.cod_cmd = comanda1);
  IF v_ped1 IS NULL THEN
    SET msg = CONCAT('Comanda ', comanda1, ' sem pedido aberto.');
    LEAVE proc;
  END IF;
  START TRANSACTION;
  CALL aux_pedido_comanda(comanda2, maquina, 0, v_ped2, v_msg);
  IF v_msg <> 'ok' THEN
    ROLLBACK;
    SET msg = v_msg;
    LEAVE proc;
  END IF;
  SET @aux_sql = CONCAT('UPDATE itens i SET i.num_seq_ped = ', v_ped2,
                        ' WHERE i.deleta_it = 0 AND i.num_seq_ped = ', v_ped1, ' AND i.id IN ', itens);
  PREPARE aux_stmt FROM @aux_sql;
  EXECUTE aux_stmt;
  DEALLOCATE PREPARE aux_stmt;
  CALL aux_totaliza_pedido(v_ped1);
  CALL aux_totaliza_pedido(v_ped2);
  IF NOT EXISTS (SELECT 1 FROM itens i WHERE i.num_seq_ped = v_ped1 AND i.deleta_it = 0) THEN
    UPDATE comanda c SET c.num_seq_ped = NULL WHERE c.cod_cmd = comanda1;
  END IF;
  COMMIT;
  SET msg = 'ok';
END$$

-- Records a cash movement (see aux_movimento).
CREATE PROCEDURE sp_movimento(
  IN cancelamento INT, IN num_abt_caixa INT, IN cod_tp_mov INT, IN num_seq_ped INT, IN cod_cli INT,
  IN vlr_mov DECIMAL(15,4), IN valor1 DECIMAL(15,4), IN comanda INT, IN cpfCnpj VARCHAR(18), IN tipo_alt VARCHAR(2),
  IN total_desconto DECIMAL(15,4), IN porcentagem_desconto DECIMAL(20,10), IN pagou_servico INT,
  IN porcentagem_servico DECIMAL(20,10), IN valor_servico DECIMAL(15,4), IN ultimo_movimento_cliente INT,
  IN descricao VARCHAR(255), IN cod_class_conta INT, IN id_item_devolucao INT, IN mov_moeda TEXT,
  INOUT sequencia INT, OUT mov INT, OUT dataMov DATETIME, OUT msg VARCHAR(255))
BEGIN
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  START TRANSACTION;
  -- An exchange (troca): the order's items up to id_item_devolucao are the ones brought back.
  UPDATE itens i SET i.qtd_it = -i.qtd_it, i.total_bruto_it = -i.total_bruto_it, i.total_alt_it = -i.total_alt_it,
                     i.total_final_it = -i.total_final_it
   WHERE i.num_seq_ped = num_seq_ped AND i.id <= id_item_devolucao AND i.qtd_it > 0;
  CALL aux_movimento(cancelamento, num_abt_caixa, cod_tp_mov, num_seq_ped, cod_cli, vlr_mov, valor1, comanda, cpfCnpj,
                     tipo_alt, total_desconto, porcentagem_desconto, pagou_servico, porcentagem_servico, valor_servico,
                     ultimo_movimento_cliente, descricao, cod_class_conta, mov_moeda, sequencia, mov, dataMov, msg);
  IF msg = 'ok' THEN
    COMMIT;
  ELSE
    ROLLBACK;
  END IF;
END$$

-- Cancels a sale / consumption: the order is marked 'CANCELADO ' and its items are put back
-- into comanda cmd (the caixa then records the return on it). Consumo, perda and extravio give
-- their stock back here; sales get it back with the return movement.
CREATE PROCEDURE sp_movimento_cancela(IN cmd INT, IN ped INT, IN tipo_mov INT, IN cli INT, IN maquina INT, OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_ped INT;
  DECLARE v_msg VARCHAR(255);
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  IF NOT EXISTS (SELECT 1 FROM pedido p WHERE p.num_seq_ped = ped) THEN
    SET msg = CONCAT('Pedido ', ped, ' nao existe.');
    LEAVE proc;
  END IF;
  IF EXISTS (SELECT 1 FROM pedido p WHERE p.num_seq_ped = ped AND p.observacao LIKE 'CANCELADO %') THEN
    SET msg = 'Movimento ja esta cancelado!';
    LEAVE proc;
  END IF;
  START TRANSACTION;
  CALL aux_pedido_comanda(cmd, maquina, 1, v_ped, v_msg);
  IF v_msg <> 'ok' THEN
    ROLLBACK;
    SET msg = v_msg;
    LEAVE proc;
  END IF;
  CALL aux_copia_itens(ped, v_ped, cmd, NULL, 0);
  UPDATE comanda c SET c.cod_cli = NULLIF(cli, 0) WHERE c.cod_cmd = cmd;
  UPDATE pedido p SET p.observacao = CONCAT('CANCELADO ', IFNULL(p.observacao, '')) WHERE p.num_seq_ped = ped;
  IF tipo_mov IN (4, 5, 15) THEN
    CALL aux_estoque_pedido(ped, 1);
  END IF;
  COMMIT;
  SET msg = 'ok';
END$$

-- Copies the items of a past movement's order into comanda cmd for a new sale by 'vendedor'.
CREATE PROCEDURE sp_movimento_duplica(IN cmd INT, IN ped INT, IN tipo_mov INT, IN vendedor INT, IN cli INT, IN maquina INT,
                                      OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_ped INT;
  DECLARE v_msg VARCHAR(255);
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  IF NOT EXISTS (SELECT 1 FROM pedido p WHERE p.num_seq_ped = ped) THEN
    SET msg = CONCAT('Pedido ', ped, ' nao existe.');
    LEAVE proc;
  END IF;
  START TRANSACTION;
  CALL aux_pedido_comanda(cmd, maquina, 1, v_ped, v_msg);
  IF v_msg <> 'ok' THEN
    ROLLBACK;
    SET msg = v_msg;
    LEAVE proc;
  END IF;
  CALL aux_copia_itens(ped, v_ped, cmd, NULLIF(vendedor, 0), 0);
  IF IFNULL(cli, 0) > 0 THEN
    UPDATE comanda c SET c.cod_cli = cli WHERE c.cod_cmd = cmd;
  END IF;
  COMMIT;
  SET msg = 'ok';
END$$

-- Next service sequence number of an order (kept when the order already has one).
CREATE PROCEDURE sp_movimento_contador(IN pedido INT, OUT sequencia INT)
BEGIN
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    ROLLBACK;
    SET sequencia = 0;
  END;
  START TRANSACTION;
  SET sequencia = 0;
  SELECT p.contador_ped INTO sequencia FROM pedido p WHERE p.num_seq_ped = pedido FOR UPDATE;
  IF IFNULL(sequencia, 0) = 0 THEN
    SELECT IFNULL(MAX(m.contador), 0) + 1 INTO sequencia FROM movimento_contador m FOR UPDATE;
    INSERT INTO movimento_contador (contador, num_seq_ped, data) VALUES (sequencia, pedido, NOW());
    UPDATE pedido p SET p.contador_ped = sequencia WHERE p.num_seq_ped = pedido;
  END IF;
  COMMIT;
END$$

-- Loads a quote (movement type 14) into comanda cmd. Within diasValidade days prices and
-- discounts are kept (manterPreco = 1), else today's prices are taken (manterPreco = 0).
CREATE PROCEDURE sp_orcamento_resgatar(IN mov INT, IN diasValidade INT, IN maquina INT, INOUT cmd INT,
                                       OUT manterPreco INT, OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_orc INT;
  DECLARE v_cli INT;
  DECLARE v_dt DATETIME;
  DECLARE v_ped INT;
  DECLARE v_msg VARCHAR(255);
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  SET manterPreco = 0;
  SELECT m.num_seq_ped, m.cod_cli, m.dt_hr_rec INTO v_orc, v_cli, v_dt
    FROM movimento m WHERE m.cod_mov = mov AND m.cod_tipo_mov = 14 LIMIT 1;
  IF v_orc IS NULL THEN
    SET msg = CONCAT('Orcamento ', mov, ' nao encontrado!');
    LEAVE proc;
  END IF;
  SET manterPreco = IF(DATEDIFF(NOW(), v_dt) <= IFNULL(diasValidade, 0), 1, 0);
  START TRANSACTION;
  CALL aux_pedido_comanda(cmd, maquina, 1, v_ped, v_msg);
  IF v_msg <> 'ok' THEN
    ROLLBACK;
    SET msg = v_msg;
    LEAVE proc;
  END IF;
  CALL aux_copia_itens(v_orc, v_ped, cmd, NULL, IF(manterPreco = 1, 0, 1));
  IF manterPreco = 1 THEN
    UPDATE pedido p JOIN pedido o ON o.num_seq_ped = v_orc
       SET p.tipo_alt_ped = o.tipo_alt_ped, p.valor_alt_ped = o.valor_alt_ped
     WHERE p.num_seq_ped = v_ped;
    CALL aux_totaliza_pedido(v_ped);
  END IF;
  IF v_cli IS NOT NULL THEN
    UPDATE comanda c SET c.cod_cli = v_cli WHERE c.cod_cmd = cmd;
  END IF;
  COMMIT;
  SET msg = 'ok';
END$$

-- Integrator order (iFood, Cardapio Digital, totem): builds the order of comanda cmd from the
-- temporary table venda_pedido (createTable + valuesInsert; codigo 0 = product 9999; rows with
-- adicional = 1 are add-ons of the item before them), links pedido_integrador and, when
-- cmdFecha = 1, closes it at once with a sale movement paid with mov_moeda.
CREATE PROCEDURE sp_pedido_integrador(
  IN pedIntId INT, IN abt INT, IN func INT, IN cli INT, IN cmd INT, IN cmdFecha INT, IN delivery INT,
  IN ident VARCHAR(40), IN createTable TEXT, IN valuesInsert LONGTEXT, IN total DECIMAL(15,4), IN cpf VARCHAR(18),
  IN obs TEXT, IN mov_moeda TEXT, OUT nsp INT, OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_ped INT;
  DECLARE v_msg VARCHAR(255);
  DECLARE v_fim INT DEFAULT 0;
  DECLARE v_codigo BIGINT;
  DECLARE v_tabela INT;
  DECLARE v_qtd DECIMAL(15,4);
  DECLARE v_preco DECIMAL(15,4);
  DECLARE v_desconto DECIMAL(15,4);
  DECLARE v_lugar INT;
  DECLARE v_desc VARCHAR(500);
  DECLARE v_adicional INT;
  DECLARE v_pai INT DEFAULT 0;
  DECLARE v_total DECIMAL(15,4);
  DECLARE v_seq INT DEFAULT 0;
  DECLARE v_mov INT;
  DECLARE v_dt DATETIME;
  DECLARE cur CURSOR FOR SELECT v.codigo, v.tabela, v.quantidade, v.preco, v.desconto, v.lugar, v.descAdd, v.adicional FROM venda_pedido v;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_fim = 1;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  SET nsp = 0;

  -- Already integrated (a retry after a later failure): same order back.
  SET v_ped = (SELECT pi.num_seq_ped FROM pedido_integrador pi WHERE pi.id = pedIntId);
  IF IFNULL(v_ped, 0) > 0 THEN
    SET nsp = v_ped;
    SET msg = 'ok';
    LEAVE proc;
  END IF;

  DROP TEMPORARY TABLE IF EXISTS venda_pedido;
  SET @aux_sql = createTable;
  PREPARE aux_stmt FROM @aux_sql;
  EXECUTE aux_stmt;
  DEALLOCATE PREPARE aux_stmt;
  SET @aux_sql = valuesInsert;
  PREPARE aux_stmt FROM @aux_sql;
  EXECUTE aux_stmt;
  DEALLOCATE PREPARE aux_stmt;

  START TRANSACTION;
  CALL aux_pedido_comanda(cmd, NULL, 0, v_ped, v_msg);
  IF v_msg <> 'ok' THEN
    ROLLBACK;
    SET msg = v_msg;
    LEAVE proc;
  END IF;
  UPDATE comanda c SET c.identificador_cmd = IFNULL(ident, ''), c.cod_cli = NULLIF(cli, 0) WHERE c.cod_cmd = cmd;
  UPDATE pedido p
     SET p.delivery_ped = IFNULL(delivery, 0), p.identificador_ped = IFNULL(ident, ''),
         p.cpf_cnpj = NULLIF(cpf, ''), p.observacao = obs
   WHERE p.num_seq_ped = v_ped;

  OPEN cur;
  le: LOOP
    FETCH cur INTO v_codigo, v_tabela, v_qtd, v_preco, v_desconto, v_lugar, v_desc, v_adicional;
    IF v_fim = 1 THEN
      LEAVE le;
    END IF;
    IF IFNULL(v_codigo, 0) = 0 OR NOT EXISTS (SELECT 1 FROM produto p WHERE p.cod_prod = v_codigo) THEN
      SET v_codigo = 9999;
    END IF;
    SET v_total = ROUND(IFNULL(v_qtd, 0) * IFNULL(v_preco, 0), 2);
    INSERT INTO itens (num_seq_ped, pedIntId, vinculado_it, vinculado_add_it, tabela_it, cod_prod, cod_func, qtd_it,
                       total_bruto_it, tipo_alt_it, valor_alt_it, total_alt_it, total_final_it, valor_servico_it,
                       valor_alt_total_it, dt_hr_it, deleta_it, desc_prod, valor_compra_it, valor_venda_it,
                       paga_servico_it, impressora_it, ecf_icms_it, unidade_it,
                       ncm_codigo, ncm_alq_estadual, ncm_alq_federal, icms_origem, icms_cst, icms_alq, icms_st_mva,
                       icms_red_bc, cest, ipi_cst, ipi_alq, pis_cst, pis_alq, cofins_cst, cofins_alq, cfop_estadual,
                       cfop_federal, codigo_anp, codigo_beneficio, ind_escala, cnpj_fab,
                       comanda_original, lugar_mesa, atendimento)
    SELECT v_ped, NULLIF(pedIntId, 0), 0, IF(IFNULL(v_adicional, 0) = 1, v_pai, 0), IFNULL(v_tabela, 0), p.cod_prod, func, v_qtd,
           v_total, IF(IFNULL(v_desconto, 0) <> 0, 'D$', ''), -IFNULL(v_desconto, 0), v_total - IFNULL(v_desconto, 0),
           v_total - IFNULL(v_desconto, 0), NULL,
           0, NOW(), 0, IF(IFNULL(v_desc, '') = '', p.desc_final_prod, LEFT(v_desc, 200)), p.preco_cst_prod, v_preco,
           0, p.imp_prod, p.st_prod, p.uni_prod,
           p.ncm_codigo, p.ncm_alq_estadual, p.ncm_alq_federal, p.icms_origem, p.icms_cst, p.icms_alq, p.icms_st_mva,
           p.icms_red_bc, p.cest, p.ipi_cst, p.ipi_alq, p.pis_cst, p.pis_alq, p.cofins_cst, p.cofins_alq, p.cfop_estadual,
           p.cfop_federal, p.codigo_anp, p.codigo_beneficio, p.ind_escala, p.cnpj_fab,
           cmd, IFNULL(v_lugar, 0), 1
      FROM produto p WHERE p.cod_prod = v_codigo;
    IF IFNULL(v_adicional, 0) = 0 THEN
      SET v_pai = LAST_INSERT_ID();
    END IF;
  END LOOP;
  CLOSE cur;
  DROP TEMPORARY TABLE IF EXISTS venda_pedido;

  CALL aux_totaliza_pedido(v_ped);
  UPDATE pedido_integrador pi SET pi.num_seq_ped = v_ped WHERE pi.id = pedIntId;

  IF IFNULL(cmdFecha, 0) = 1 THEN
    CALL aux_movimento(0, abt, 1, v_ped, cli, total, total, cmd, cpf, '', 0, 0, 0, 0, 0, 0, NULL, 0, mov_moeda,
                       v_seq, v_mov, v_dt, v_msg);
    IF v_msg <> 'ok' THEN
      ROLLBACK;
      SET msg = v_msg;
      LEAVE proc;
    END IF;
  END IF;
  COMMIT;
  SET nsp = v_ped;
  SET msg = 'ok';
END$$

-- Cancels an integrator order that was already paid: order marked 'CANCELADO ', stock back,
-- comanda freed, and a return movement (type 9) reverses the money of movement 'mov'.
CREATE PROCEDURE sp_pedido_integrador_cancela(IN ped INT, IN mov INT, OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_abt INT;
  DECLARE v_tipo INT;
  DECLARE v_valor DECIMAL(15,4);
  DECLARE v_cli INT;
  DECLARE v_novo INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  IF EXISTS (SELECT 1 FROM pedido p WHERE p.num_seq_ped = ped AND p.observacao LIKE 'CANCELADO %') THEN
    SET msg = 'ok';
    LEAVE proc;
  END IF;
  START TRANSACTION;
  SELECT m.num_abt_cx, m.cod_tipo_mov, m.valor_movimento, m.cod_cli INTO v_abt, v_tipo, v_valor, v_cli
    FROM movimento m WHERE m.cod_mov = mov;
  UPDATE pedido p SET p.observacao = CONCAT('CANCELADO ', IFNULL(p.observacao, '')) WHERE p.num_seq_ped = ped;
  UPDATE pedido_integrador pi SET pi.cancelado = 1 WHERE pi.num_seq_ped = ped;
  IF v_tipo IS NOT NULL THEN
    IF v_tipo IN (1, 2, 4, 5, 10, 15) THEN
      CALL aux_estoque_pedido(ped, 1);
    END IF;
    -- The return goes into the same cash session while it is open, else outside any session.
    IF NOT EXISTS (SELECT 1 FROM caixas c WHERE c.num_abt_cx = v_abt AND c.stt_cx = 0) THEN
      SET v_abt = NULL;
    END IF;
    INSERT INTO movimento (num_abt_cx, cod_tipo_mov, num_seq_ped, cod_cli, valor_movimento, valor1, dt_hr_rec, desc_mov)
    VALUES (v_abt, 9, NULL, v_cli, -IFNULL(v_valor, 0), 0, NOW(), CONCAT('Cancelamento pedido ', ped));
    SET v_novo = LAST_INSERT_ID();
    INSERT INTO movimento_moeda (cod_mov, cod_moeda, valor)
    SELECT v_novo, mm.cod_moeda, -mm.valor FROM movimento_moeda mm WHERE mm.cod_mov = mov;
  END IF;
  CALL aux_libera_comanda(ped);
  COMMIT;
  SET msg = 'ok';
END$$

-- Pays (or, with cancelamento = 1, unpays) an installment of a bill. Origem NULL/0 = paid from
-- the cash drawer (type 8 movement in session abt_cx), else from that reserve.
CREATE PROCEDURE sp_baixa_conta(IN cancelamento INT, IN codigo_conta INT, IN numero_parcela INT, IN Origem INT,
                                IN abt_cx INT, IN forn INT, IN valor DECIMAL(15,4), IN desc_forn VARCHAR(255),
                                IN documento VARCHAR(30), IN data_pagamento DATETIME, OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_sinal INT;
  DECLARE v_desc VARCHAR(255);
  DECLARE v_mov INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  IF Origem = 0 THEN SET Origem = NULL; END IF;
  IF abt_cx = 0 THEN SET abt_cx = NULL; END IF;
  IF NOT EXISTS (SELECT 1 FROM conta_itens ci WHERE ci.cod_conta = codigo_conta AND ci.numero_parcela_ci = numero_parcela) THEN
    SET msg = 'Parcela nao encontrada.';
    LEAVE proc;
  END IF;
  SET v_sinal = IF(IFNULL(cancelamento, 0) = 1, 1, -1);
  SET v_desc = TRIM(CONCAT(IFNULL(desc_forn, ''), ' ', IFNULL(documento, '')));
  START TRANSACTION;
  IF IFNULL(cancelamento, 0) = 1 THEN
    UPDATE conta_itens ci SET ci.data_pagamento_ci = NULL, ci.cod_reserva = NULL
     WHERE ci.cod_conta = codigo_conta AND ci.numero_parcela_ci = numero_parcela;
  ELSE
    UPDATE conta_itens ci SET ci.data_pagamento_ci = DATE(IFNULL(data_pagamento, NOW())), ci.cod_reserva = Origem
     WHERE ci.cod_conta = codigo_conta AND ci.numero_parcela_ci = numero_parcela;
  END IF;
  IF Origem IS NULL THEN
    INSERT INTO movimento (num_abt_cx, cod_tipo_mov, num_seq_ped, cod_cli, valor_movimento, valor1, dt_hr_rec, desc_mov)
    VALUES (abt_cx, 8, NULL, NULLIF(forn, 0), v_sinal * IFNULL(valor, 0), 0, NOW(), v_desc);
    SET v_mov = LAST_INSERT_ID();
    IF abt_cx IS NOT NULL THEN
      INSERT INTO movimento_moeda (cod_mov, cod_moeda, valor) VALUES (v_mov, 1, v_sinal * IFNULL(valor, 0));
    END IF;
  ELSE
    INSERT INTO movimento_reserva (cod_reserva, cod_mov, data_mr, desc_mr, valor_mr, saldo_mr)
    VALUES (Origem, NULL, NOW(), v_desc, v_sinal * IFNULL(valor, 0), 0);
  END IF;
  COMMIT;
  SET msg = 'ok';
END$$

-- Settles a receivable title; with a reserve the money goes into it (titulo_reserva +
-- movimento_reserva); for account-holder titles the customer's balance is credited
-- (type 3 movement outside the drawer).
CREATE PROCEDURE sp_paga_titulo(IN cod_cliente INT, IN baixaCorrentista INT, IN codigo INT, IN reserva INT, IN moeda INT,
                                IN bruto DECIMAL(15,4), IN alteracao DECIMAL(15,4), IN alterado DECIMAL(15,4),
                                IN recebido DECIMAL(15,4), IN correntista DECIMAL(15,4), IN data_pagamento DATETIME,
                                IN data_credito DATETIME, IN descricao VARCHAR(255), IN nome VARCHAR(100),
                                IN tipo_pagamento VARCHAR(20), IN pagamento INT, IN stt INT, OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_saldo DECIMAL(15,4);
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  IF NOT EXISTS (SELECT 1 FROM titulo t WHERE t.cod_t = codigo) THEN
    SET msg = CONCAT('Titulo ', codigo, ' nao encontrado.');
    LEAVE proc;
  END IF;
  START TRANSACTION;
  UPDATE titulo t
     SET t.cod_moeda = NULLIF(moeda, 0), t.dt_pagamento_t = data_pagamento, t.dt_credito_t = data_credito,
         t.vlr_bruto_t = bruto, t.vlr_alteracao_t = alteracao, t.vlr_alterado_t = alterado, t.vlr_recebido_t = recebido,
         t.descricao_t = IFNULL(descricao, t.descricao_t), t.tipo_pagamento_t = tipo_pagamento, t.pagamento_t = pagamento,
         t.status = stt
   WHERE t.cod_t = codigo;
  IF IFNULL(reserva, 0) > 0 THEN
    DELETE FROM titulo_reserva WHERE cod_t = codigo;
    INSERT INTO titulo_reserva (cod_t, cod_reserva) VALUES (codigo, reserva);
    INSERT INTO movimento_reserva (cod_reserva, cod_mov, data_mr, desc_mr, valor_mr, saldo_mr)
    VALUES (reserva, NULL, NOW(), CONCAT('Recebimento do titulo ', codigo, ' ', IFNULL(nome, '')), IFNULL(recebido, 0), 0);
  END IF;
  IF IFNULL(baixaCorrentista, 0) = 1 AND IFNULL(cod_cliente, 0) > 0 THEN
    SET v_saldo = (SELECT m.valor1 FROM movimento m
                    WHERE m.cod_cli = cod_cliente AND m.cod_tipo_mov IN (2, 3, 6, 13)
                    ORDER BY m.cod_mov DESC LIMIT 1);
    INSERT INTO movimento (num_abt_cx, cod_tipo_mov, num_seq_ped, cod_cli, valor_movimento, valor1, dt_hr_rec, desc_mov)
    VALUES (NULL, 3, NULL, cod_cliente, IFNULL(correntista, 0), IFNULL(v_saldo, 0) + IFNULL(correntista, 0), NOW(),
            CONCAT('Titulo ', codigo));
  END IF;
  COMMIT;
  SET msg = 'ok';
END$$

-- Supplier invoice header.
CREATE PROCEDURE sp_grava_nf(INOUT numero INT, IN serie INT, IN forn INT, IN bc_icms_st DECIMAL(15,4),
                             IN vlr_icms_st DECIMAL(15,4), IN bc_icms DECIMAL(15,4), IN vlr_icms DECIMAL(15,4),
                             IN vlr_ipi DECIMAL(15,4), IN vlr_frete DECIMAL(15,4), IN vlr_seguro DECIMAL(15,4),
                             IN vlr_despesa DECIMAL(15,4), IN total_prod DECIMAL(15,4), IN total_imposto DECIMAL(15,4),
                             IN total_desconto DECIMAL(15,4), IN total_nota DECIMAL(15,4), IN dt_emissao DATETIME,
                             OUT cod_nf INT, OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
  END;
  SET msg = 'erro';
  IF EXISTS (SELECT 1 FROM nota_fiscal n WHERE n.cod_forn = forn AND n.numero_nf = numero AND n.serie_nf = serie) THEN
    SET msg = 'Nota fiscal ja cadastrada para este fornecedor.';
    LEAVE proc;
  END IF;
  INSERT INTO nota_fiscal (cod_forn, numero_nf, serie_nf, dt_emissao_nf, dt_entrada_nf, vlr_total_nf, bc_icms_st_nf,
                           vlr_icms_st_nf, bc_icms_nf, vlr_icms_nf, vlr_ipi_nf, vlr_frete_nf, vlr_seguro_nf,
                           vlr_despesa_nf, total_prod_nf, total_imposto_nf, total_desconto_nf)
  VALUES (forn, numero, serie, dt_emissao, NOW(), total_nota, bc_icms_st, vlr_icms_st, bc_icms, vlr_icms, vlr_ipi,
          vlr_frete, vlr_seguro, vlr_despesa, total_prod, total_imposto, total_desconto);
  SET cod_nf = LAST_INSERT_ID();
  SET msg = 'ok';
END$$

-- Supplier invoice line: stock in (with an estoque_ajustes row) and, when altera_preco = 1, the
-- new cost and sale prices (the price history is kept by trigger tg_produto_preco).
CREATE PROCEDURE sp_grava_nf_item(IN emissao DATETIME, INOUT cod INT, IN produto BIGINT, IN cCest VARCHAR(7),
                                  IN cNcm VARCHAR(10), IN cForn INT, IN qtd_emb DECIMAL(15,4), IN qtd_por_emb DECIMAL(15,4),
                                  IN qtd DECIMAL(15,4), IN vlr_unit DECIMAL(15,4), IN vlr_total DECIMAL(15,4),
                                  IN bc_icms DECIMAL(15,4), IN alq_icms DECIMAL(5,2), IN vlr_icms DECIMAL(15,4),
                                  IN alq_ipi DECIMAL(5,2), IN vlr_ipi DECIMAL(15,4), IN vlr_desconto DECIMAL(15,4),
                                  IN altera_preco INT, IN vlr_cst_prod DECIMAL(15,4), IN vlr_vnd_prod DECIMAL(15,4),
                                  IN bc_st DECIMAL(15,4), IN vlr_st DECIMAL(15,4), IN vlr_fcp_st DECIMAL(15,4),
                                  IN custo_antigo DECIMAL(15,4), IN venda_antigo DECIMAL(15,4), IN func INT,
                                  IN motivo_ae VARCHAR(100), IN lote VARCHAR(30), IN data_vencimento DATE,
                                  IN vlr_icms_deson DECIMAL(15,4), OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_ant DECIMAL(15,4);
  DECLARE v_num INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  IF NOT EXISTS (SELECT 1 FROM produto p WHERE p.cod_prod = produto) THEN
    SET msg = CONCAT('Produto ', produto, ' nao cadastrado.');
    LEAVE proc;
  END IF;
  START TRANSACTION;
  SET v_num = (SELECT IFNULL(MAX(n.num_it), 0) + 1 FROM nota_fiscal_itens n WHERE n.cod_nf = cod);
  INSERT INTO nota_fiscal_itens VALUES (cod, v_num, produto, qtd_emb, qtd_por_emb, qtd, vlr_unit, vlr_total, bc_icms,
         alq_icms, vlr_icms, alq_ipi, vlr_ipi, vlr_desconto, bc_st, vlr_st, vlr_fcp_st, vlr_icms_deson, custo_antigo,
         venda_antigo, IF(altera_preco = 1, vlr_cst_prod, custo_antigo), IF(altera_preco = 1, vlr_vnd_prod, venda_antigo),
         NULLIF(lote, ''), IF(IFNULL(lote, '') = '', NULL, data_vencimento));

  INSERT INTO estoque (cod_prod, estoque_prod, dt_vnd_prod)
  SELECT produto, 0, NULL FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM estoque e WHERE e.cod_prod = produto);
  SELECT e.estoque_prod INTO v_ant FROM estoque e WHERE e.cod_prod = produto FOR UPDATE;
  INSERT INTO estoque_ajustes VALUES (NULL, produto, NOW(), qtd, IFNULL(motivo_ae, ''), v_ant, v_ant + qtd, NULLIF(func, 0), 0,
                                      NULLIF(lote, ''), IF(IFNULL(lote, '') = '', NULL, data_vencimento));
  UPDATE estoque e SET e.estoque_prod = v_ant + qtd WHERE e.cod_prod = produto;

  IF altera_preco = 1 THEN
    UPDATE produto p SET p.preco_cst_prod = vlr_cst_prod, p.preco_vnd_prod = vlr_vnd_prod WHERE p.cod_prod = produto;
  END IF;
  IF IFNULL(cNcm, '') <> '' THEN
    UPDATE produto p SET p.ncm_codigo = cNcm WHERE p.cod_prod = produto AND IFNULL(p.ncm_codigo, 0) = 0;
  END IF;
  IF IFNULL(cCest, '') <> '' THEN
    UPDATE produto p SET p.cest = cCest WHERE p.cod_prod = produto AND IFNULL(p.cest, '') = '';
  END IF;
  COMMIT;
  SET msg = 'ok';
END$$

-- Deletes a supplier invoice and takes its stock back out.
CREATE PROCEDURE sp_deleta_entrada_nf(IN cod INT, IN func INT, OUT msg VARCHAR(255))
proc: BEGIN
  DECLARE v_numero VARCHAR(20);
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  SET v_numero = (SELECT n.numero_nf FROM nota_fiscal n WHERE n.cod_nf = cod);
  IF v_numero IS NULL THEN
    SET msg = CONCAT('Nota fiscal ', cod, ' nao encontrada.');
    LEAVE proc;
  END IF;
  START TRANSACTION;
  INSERT INTO estoque_ajustes (cod_prod, data_ea, qtd_ea, motivo_ea, posicao_anterior, posicao_atual, cod_func, etiqueta)
  SELECT e.cod_prod, NOW(), -t.q, CONCAT('Exclusao da NF ', v_numero), e.estoque_prod, e.estoque_prod - t.q, NULLIF(func, 0), 0
    FROM estoque e
    JOIN (SELECT n.cod_prod, SUM(n.qtd_it) AS q FROM nota_fiscal_itens n WHERE n.cod_nf = cod GROUP BY n.cod_prod) t
      ON t.cod_prod = e.cod_prod;
  UPDATE estoque e
    JOIN (SELECT n.cod_prod, SUM(n.qtd_it) AS q FROM nota_fiscal_itens n WHERE n.cod_nf = cod GROUP BY n.cod_prod) t
      ON t.cod_prod = e.cod_prod
     SET e.estoque_prod = e.estoque_prod - t.q;
  UPDATE embalagem_compra ec SET ec.cod_nf = NULL WHERE ec.cod_nf = cod;
  DELETE FROM nota_fiscal_itens WHERE cod_nf = cod;
  DELETE FROM nota_fiscal WHERE cod_nf = cod;
  COMMIT;
  SET msg = 'ok';
END$$

-- Manual stock adjustment: qtd is added to the stock and comes back as the new stock.
CREATE PROCEDURE sp_grava_historico_estoque(IN data_entrada DATETIME, IN prod BIGINT, INOUT qtd DECIMAL(15,4),
                                            IN motivo VARCHAR(100), IN func INT, IN lote VARCHAR(30),
                                            IN data_vencimento DATE, OUT msg VARCHAR(255))
BEGIN
  DECLARE v_ant DECIMAL(15,4);
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    ROLLBACK;
  END;
  SET msg = 'erro';
  START TRANSACTION;
  INSERT INTO estoque (cod_prod, estoque_prod, dt_vnd_prod)
  SELECT prod, 0, NULL FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM estoque e WHERE e.cod_prod = prod);
  SELECT e.estoque_prod INTO v_ant FROM estoque e WHERE e.cod_prod = prod FOR UPDATE;
  INSERT INTO estoque_ajustes VALUES (NULL, prod, IFNULL(data_entrada, NOW()), IFNULL(qtd, 0), IFNULL(motivo, ''), v_ant,
                                      v_ant + IFNULL(qtd, 0), NULLIF(func, 0), 0, NULLIF(lote, ''),
                                      IF(IFNULL(lote, '') = '' OR data_vencimento < '1900-01-01', NULL, data_vencimento));
  UPDATE estoque e SET e.estoque_prod = v_ant + IFNULL(qtd, 0) WHERE e.cod_prod = prod;
  COMMIT;
  SET qtd = v_ant + IFNULL(qtd, 0);
  SET msg = 'ok';
END$$

-- Recipes: rewrites receita_temp (cod_prod, qtd_prod = quantity of the finished product to add)
-- into per-product stock changes: the product itself plus each ingredient times the quantity
-- over the recipe yield, with the opposite sign. The caller then applies receita_temp to estoque.
CREATE PROCEDURE sp_receita_baixa(IN retaguarda INT, INOUT stt INT)
BEGIN
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    SET stt = 0;
  END;
  SET stt = 0;
  DROP TEMPORARY TABLE IF EXISTS aux_receita;
  CREATE TEMPORARY TABLE aux_receita (cod_prod BIGINT, qtd_prod DECIMAL(30,10));
  INSERT INTO aux_receita
  SELECT t.cod_prod, t.qtd_prod FROM receita_temp t;
  INSERT INTO aux_receita
  SELECT ri.cod_prod, -t.qtd_prod * ri.qtd_prod_receita_itens / IF(IFNULL(r.qtd_receita, 0) = 0, 1, r.qtd_receita)
    FROM receita_temp t
    JOIN receita r ON r.cod_prod = t.cod_prod
    JOIN receita_itens ri ON ri.cod_receita = r.cod_receita;
  DELETE FROM receita_temp;
  INSERT INTO receita_temp SELECT a.cod_prod, a.qtd_prod FROM aux_receita a;
  DROP TEMPORARY TABLE IF EXISTS aux_receita;
  SET stt = 1;
END$$

-- max(coluna) + 1 of tabela.
CREATE PROCEDURE sp_proximo_codigo(IN tabela VARCHAR(64), IN coluna VARCHAR(64), OUT cod BIGINT)
BEGIN
  SET @aux_sql = CONCAT('SELECT IFNULL(MAX(`', REPLACE(coluna, '`', ''), '`), 0) + 1 INTO @aux_cod FROM `',
                        REPLACE(tabela, '`', ''), '`');
  PREPARE aux_stmt FROM @aux_sql;
  EXECUTE aux_stmt;
  DEALLOCATE PREPARE aux_stmt;
  SET cod = @aux_cod;
END$$

-- Free product codes (called as text: call proximoCodigo(n)). One row per free range, column 0
-- 'A-B' (inclusive) or 'A', ordered; the last range starts after the highest code in use.
CREATE PROCEDURE proximoCodigo(IN limite INT)
BEGIN
  SELECT t.codigo FROM (
    SELECT CONCAT(1, '-', MIN(p.cod_prod) - 1) AS codigo, 1 AS inicio
      FROM produto p HAVING MIN(p.cod_prod) > 1
    UNION ALL
    SELECT CONCAT(p.cod_prod + 1, '-', (SELECT MIN(q.cod_prod) FROM produto q WHERE q.cod_prod > p.cod_prod) - 1), p.cod_prod + 1
      FROM produto p
     WHERE p.cod_prod >= 1
       AND NOT EXISTS (SELECT 1 FROM produto q WHERE q.cod_prod = p.cod_prod + 1)
       AND EXISTS (SELECT 1 FROM produto q WHERE q.cod_prod > p.cod_prod)
    UNION ALL
    SELECT CONCAT(IFNULL(MAX(p.cod_prod), 0) + 1, '-', IFNULL(MAX(p.cod_prod), 0) + GREATEST(IFNULL(limite, 1), 1)),
           IFNULL(MAX(p.cod_prod), 0) + 1
      FROM produto p
  ) t
  ORDER BY t.inicio;
END$$

DELIMITER ;

-- ---------------------------------------------------------------------------------------------
-- Seed rows the programs need to start
-- ---------------------------------------------------------------------------------------------

-- Customer 1 = the store itself (default supplier of products); 2 = 'Suporte' (cliente.Valida()
-- forces user 99 / password 485796 / privilegios.SUPORTE on it); 3 = the administrator.
-- Logins are plain text in usuario_cli / senha_cli; privilegio_cli is one '0'/'1' per 1-based
-- position of privilegios.privilegiosIndex. The administrator has every position set except 56
-- (CX_bloq_pedidos_pagos, a restriction), 100 positions in all.
INSERT INTO cliente (cod_cli, nome_cli, razao_social_cli, dt_cad_cli, dt_alteracao_cli, tipo_alt_cli,
                     ativo_cli, cliente_cli, fornecedor, funcionario, fisica_juridica_cli, usuario_cli, senha_cli, privilegio_cli)
VALUES (1, 'Minha Loja', 'Minha Loja', NOW(), NOW(), 'D%', 1, 0, 1, 0, 1, '', '', ''),
       (2, 'Suporte', '', NOW(), NOW(), 'D%', 1, 0, 0, 1, 0, '99', '485796', CONCAT(REPEAT('1', 55), '0111111111')),
       (3, 'Administrador', '', NOW(), NOW(), 'D%', 1, 0, 0, 1, 0, 'admin', 'admin', CONCAT(REPEAT('1', 55), '0', REPEAT('1', 44)));

INSERT INTO tipo_movimento (cod_tipo_mov, desc_tipo_mov) VALUES
  (1, 'Venda a Vista'),
  (2, 'Venda Correntista'),
  (3, 'Recebimento Correntista'),
  (4, 'Consumo'),
  (5, 'Perda'),
  (6, 'Vale'),
  (7, 'Sangria'),
  (8, 'Pagamento'),
  (9, 'Devolucao'),
  (10, 'Crediario'),
  (11, 'Suprimento'),
  (12, 'Recebimento Crediario'),
  (13, 'Devolucao Correntista'),
  (14, 'Orcamento'),
  (15, 'Extravio');

-- Currencies: 1 = cash (reports take moeda 1 as cash; the caixa finds it by the word 'Dinheiro').
INSERT INTO moeda VALUES
  (1, 'Dinheiro', '01', 1, '', NULL, 0),
  (2, 'Cartao de Credito', '03', 1, '', NULL, 0),
  (3, 'Cartao de Debito', '04', 1, '', NULL, 0),
  (4, 'PIX', '17', 1, '', NULL, 0);

INSERT INTO embalagem VALUES (1, 'Unidade');
INSERT INTO unidade_embalagem VALUES (1, 'UN'), (2, 'KG');
INSERT INTO unidade_venda VALUES (1, 'UN'), (2, 'KG');
INSERT INTO grupo VALUES (1, '/', 'Geral', 1, 1, 0, NULL, '', '', '', 0, NULL);

-- Product 9999 'Especial da Casa' (system product; integrator code 0 maps to it) and its stock row.
INSERT INTO produto (cod_prod, cod_aux, grade_cod_prod, cod_uni, cod_emb, cod_forn, id_grupo, desc_prod, desc_final_prod,
                     dt_cad_prod, dt_alt_prod, tam_emb_prod, imp_prod, st_prod, uni_prod, stt_prod, paga_servico_prod,
                     promocao_de, promocao_ate, ncm_codigo, icms_origem, icms_cst, pis_cst, cofins_cst,
                     cfop_estadual, cfop_federal)
VALUES (9999, NULL, 0, 1, 1, 1, 1, 'Especial da Casa', 'Especial da Casa',
        NOW(), NOW(), 1, 0, 'F', 'UN', 1, 1,
        NOW(), NOW(), 21069090, '0', '102', '49', '49', '5102', '6102');
INSERT INTO estoque VALUES (9999, 0, NULL);

-- System comandas (0 and 901: the caixa 1 cancellation comanda = 900 + caixa number).
INSERT INTO comanda (cod_cmd, stt_cmd) VALUES (0, 0), (901, 0);

INSERT INTO conta_classificacao VALUES (1, 'Geral'), (2, 'Unimed');
INSERT INTO reserva VALUES (1, 'Cofre Interno');

-- Global settings: 100 = date of the schema (migration scripts dated later are applied),
-- 30 = names of the 4 price tables, 70 = size grid, 92 = days a quote stays valid,
-- 6 = the PDV group as the Parametros screen saves it for a PC left as it comes (until a PC's
-- own row is saved): 1 copy of the check (token 32), payments and items up to 10000 (38),
-- 1 copy of the production slip (42).
INSERT INTO parametros VALUES
  (NULL, 100, DATE_FORMAT(CURDATE(), '%d/%m/%Y')),
  (NULL, 30, 'Tabela_1 Tabela_2 Tabela_3 Tabela_4'),
  (NULL, 70, 'P|M|G'),
  (NULL, 92, '7'),
  (NULL, 6, '0 0 0   0 0 0 0 0 0  0  0   0  0 0  0 0 0 0  0 0   0 1 0 0 0   10000 0 0  1 0 0 0  0 0');


-- The country's states (frmEstado edits the ICMS rates of each; the NF-e finds the recipient's by UF).
INSERT INTO estado (uf) VALUES ('AC'), ('AL'), ('AM'), ('AP'), ('BA'), ('CE'), ('DF'), ('ES'), ('GO'), ('MA'), ('MG'), ('MS'), ('MT'),
  ('PA'), ('PB'), ('PE'), ('PI'), ('PR'), ('RJ'), ('RN'), ('RO'), ('RR'), ('RS'), ('SC'), ('SE'), ('SP'), ('TO');
