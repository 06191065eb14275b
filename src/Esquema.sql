-- Esquema SQLite de RallaTor.GUI con las filas que necesita un primer arranque.
-- Uso: sqlite3 archivo.db < Esquema.sql
create table sfa_modulos (modulo text primary key, padre text, descripcion text);
create table sfa_usuarios (usuario text primary key, nombre text, password text, supervisor integer not null default 0);
create table sfa_usuario_modulo (usuario text not null references sfa_usuarios, modulo text not null references sfa_modulos, primary key (usuario, modulo));
create table sfa_parametros (parametro text primary key, valor text);
create table sfa_secuencias (secuencia text primary key, valor integer not null);
create table sfa_paginacion (modulo text primary key, filas integer not null);
create table sfa_monedas (moneda text primary key, nombre text, simbolo text not null);
create table sfa_dominios (dominio text not null, valor text not null, significado text, primary key (dominio, valor));
create table sfa_idiomas (codigo text primary key, nombre text not null unique);
create table sfa_frases (id integer primary key, frase text not null unique);
create table sfa_traducciones (id integer not null references sfa_frases, idioma text not null references sfa_idiomas, traduccion text, primary key (id, idioma));
create view sfa_v_traduccion as
  select f.frase, t.traduccion, t.idioma from sfa_frases f join sfa_traducciones t on t.id = f.id;

insert into sfa_modulos values ('POS', null, 'Punto de venta'), ('POS.Ventas', 'POS', 'Ventas'), ('POS.Reportes', 'POS', 'Reportes');
insert into sfa_usuarios values ('CAJERO', 'Cajero', 'cajero', 0), ('SUPERVISOR', 'Supervisor', 'super', 1);
insert into sfa_usuario_modulo values ('CAJERO', 'POS.Ventas'), ('SUPERVISOR', 'POS.Ventas'), ('SUPERVISOR', 'POS.Reportes');
insert into sfa_secuencias values ('sfa_s_diccionario', 0);
insert into sfa_paginacion values ('POS.Ventas', 50);
insert into sfa_monedas values ('USD', 'Dólar', '$'), ('EUR', 'Euro', '€');
insert into sfa_dominios values ('ESTADO', 'A', 'Activo'), ('ESTADO', 'I', 'Inactivo');
insert into sfa_idiomas values ('ES', 'Español'), ('EN', 'English');
