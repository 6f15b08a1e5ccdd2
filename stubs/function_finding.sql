-- Stand-in for a run file (.gep, SQLite) of the modelling program that calls the exporter:
-- a function finding run, z = x * y + x, with a training and a testing set.
CREATE TABLE RunParameters(element TEXT, longtextvalue TEXT, intvalue INTEGER);
INSERT INTO RunParameters VALUES
  ('RunName', 'Stub function finding run', NULL),
  ('Comments', 'A small run made from the stubs.', NULL),
  ('ProblemCategory', NULL, 0);
CREATE TABLE DataSetColumn(Id INTEGER, OriginalLabel TEXT);
INSERT INTO DataSetColumn VALUES (0, 'x'), (1, 'y'), (2, 'z');
CREATE TABLE OriginalData(row INTEGER, d0 REAL, d1 REAL, d2 REAL);
INSERT INTO OriginalData VALUES
  (1, 1, 2, 3), (2, 2, 1, 4), (3, 3, 3, 12), (4, 4, 2, 12),
  (5, 5, 1, 10), (6, 1.5, 2.5, 5.25), (7, 2.5, 1.5, 6.25), (8, 3.5, 0.5, 5.25);
CREATE TABLE TrainingSet(row INTEGER);
INSERT INTO TrainingSet VALUES (1), (2), (3), (4), (5);
CREATE TABLE TestingSet(row INTEGER);
INSERT INTO TestingSet VALUES (6), (7), (8);
