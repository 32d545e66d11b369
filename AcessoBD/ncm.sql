-- NCM table (same columns as ncmDAO's own DDL) with a few real codes. The tax-burden rates
-- (nacional, importado, estadual, municipal, in %) are sample values; the program reloads the
-- whole table from the official file through ncmDAO.atualizaTabela.
USE `sispallas`;
SET NAMES utf8mb4;

DROP TABLE IF EXISTS `ncm`;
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

INSERT INTO `ncm` VALUES
  (2013000, 0, 0, 'Carnes de animais da espécie bovina, desossadas, frescas ou refrigeradas', 4.20, 4.20, 12.00, 0.00),
  (2071400, 0, 0, 'Pedaços e miudezas de galos e galinhas, congelados', 4.20, 4.20, 12.00, 0.00),
  (4011010, 0, 0, 'Leite UHT (Ultra High Temperature)', 4.20, 4.20, 7.00, 0.00),
  (4061010, 0, 0, 'Mozarela', 7.85, 9.35, 12.00, 0.00),
  (9012100, 0, 0, 'Café torrado, não descafeinado', 7.85, 7.85, 7.00, 0.00),
  (16010000, 0, 0, 'Enchidos e produtos semelhantes, de carne, de miudezas ou de sangue', 9.25, 11.46, 18.00, 0.00),
  (17019900, 0, 0, 'Outros açúcares de cana ou de beterraba', 7.85, 7.85, 12.00, 0.00),
  (19021900, 0, 0, 'Outras massas alimentícias não cozidas, nem recheadas, nem preparadas de outro modo', 4.20, 4.20, 7.00, 0.00),
  (20041000, 0, 0, 'Batatas preparadas ou conservadas, exceto em vinagre ou em ácido acético, congeladas', 13.45, 15.00, 18.00, 0.00),
  (21050010, 0, 0, 'Sorvetes, mesmo que contenham cacau', 13.45, 15.90, 18.00, 0.00),
  (21069090, 0, 0, 'Outras preparações alimentícias não especificadas nem compreendidas noutras posições', 13.45, 18.85, 18.00, 0.00),
  (22011000, 0, 0, 'Águas minerais e águas gaseificadas', 13.45, 13.45, 18.00, 0.00),
  (22021000, 0, 0, 'Águas, incluindo as águas minerais e as águas gaseificadas, adicionadas de açúcar ou de outros edulcorantes ou aromatizadas', 17.85, 19.30, 18.00, 0.00),
  (22030000, 0, 0, 'Cervejas de malte', 23.10, 25.16, 25.00, 0.00),
  (22042100, 0, 0, 'Outros vinhos; mostos de uvas, em recipientes de capacidade não superior a 2 l', 19.38, 31.08, 25.00, 0.00),
  (22087000, 0, 0, 'Licores', 30.59, 35.59, 25.00, 0.00),
  (24022000, 0, 0, 'Cigarros que contenham tabaco', 43.40, 43.40, 25.00, 0.00);
