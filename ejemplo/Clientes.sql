-- Tabla de ejemplo de la pantalla frmClientes, con unas filas, y el acceso del cajero a ella.
-- Se aplica después de Esquema.sql: cat Esquema.sql Clientes.sql | sqlite3 ejemplo.db
create table clientes (codigo integer primary key, nombre text not null, saldo numeric, fecha_alta date);
insert into clientes values (1, 'Ana Pérez', 1520.75, '2026-01-15'), (2, 'Bruno Díaz', 0, '2026-03-02'), (3, 'Carla Ruiz', 89.9, '2026-06-30');
insert into sfa_modulos values ('POS.Clientes', 'POS', 'Clientes');
insert into sfa_usuario_modulo values ('CAJERO', 'POS.Clientes');
